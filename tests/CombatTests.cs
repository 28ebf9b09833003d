/*
 * Plays missions through the World base's scripted steps (clicks, waits, aims) and Engine.Frame,
 * then checks gameplay from outside. The tests cover the HUD widgets that the menu forwarders
 * drive, the gun's fire rate, reloading and hit effects, the tutorial gate on firing in mission
 * one, the enemy bullet pool and per-side damage to the player, and the placement and swapping of
 * the shooters. The static lookups find the current GunCS, ModeController and HealthManager on
 * every read, so they follow whatever mission Play loaded last. UserPrefs is static and shared, so
 * a test that changes the shield type sets it back to 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AnimationController;
using Xunit;

public class CombatTests : World {

	static GunCS Gun { get { return Object.FindObjectOfType(typeof(GunCS)) as GunCS; } }
	static ModeController Modes { get { return Object.FindObjectOfType(typeof(ModeController)) as ModeController; } }
	static HealthManager Health { get { return Object.FindObjectOfType(typeof(HealthManager)) as HealthManager; } }

	/// <summary>
	/// Paths are relative to the GAMEPLAY screen, for example objectivePopup/objectiveLabel. A path
	/// that is not found makes Find return null, and reading gameObject then throws.
	/// </summary>
	static GameObject Hud(string path) {
		return Host.Screens()["GAMEPLAY"].transform.Find(path).gameObject;
	}

	static string Text(string path) {
		return Hud(path).GetComponent<UILabel>().text;
	}

	/// <summary>The sides whose blood sprite is above that alpha.</summary>
	static int[] Lit(float alpha = 0.9f) {
		// Indexes follow GetComponentsInChildren order. The tests compare them with BloodSprites
		// values: LEFT lit alone gives {6}.
		UISprite[] blood = Hud("bloodSprites").GetComponentsInChildren<UISprite>();
		return Enumerable.Range(0, blood.Length).Where(i => blood[i].alpha > alpha).ToArray();
	}

	static string Reticle() {
		Texture reticle = Hud("Target").GetComponent<GUITexture>().texture;
		// A null texture gives "", which is what the tutorial test expects before the reticle is
		// coloured.
		return reticle ? reticle.name : "";
	}

	static GameObject Target(string name, Vector3 position) {
		GameObject target = new GameObject(name);
		target.tag = "ShootingTarget";
		target.transform.position = position;
		target.AddComponent<BoxCollider>();
		return target;
	}

	static bool Flag(GameObject go, string name) {
		return go.GetComponent<Animator>().GetBool(name);
	}

	/// <summary>Plays the mission up to its briefing.</summary>
	static void Play(int mission) {
		// These static writes outlast the test, and every later Play overwrites them.
		UserPrefs.currentMissionNo = mission;
		UserPrefs.unlockedLevels[1] = mission;
		UserPrefs.unlockedLevelsCount = 2;
		Do("click PLAY", "click PLAY", "wait 1", "wait 1");
	}

	/// <summary>Sends a pooled bullet along an axis at a side collider of the player, from that far.</summary>
	static void Fire(string side, float distance = 3.3f, float x = 0, EnemyBulletDamage damage = EnemyBulletDamage.LOW) {
		GameObject bullet = Modes.getEnemyBullet();
		bullet.GetComponent<Bullet>().setDamage(damage);
		// Side names pick the approach axis. Front... and Back... use ±z, Left uses -x and any
		// other name uses +x. With Left at the default 3.3, the bullet starts 3.3 units to the
		// left of the Left collider and looks along +x toward it. The x argument shifts it
		// sideways, for example -0.6 for a near miss at Front.
		Vector3 from = side.StartsWith("Front") ? new Vector3(0, 0, 1) : side.StartsWith("Back") ? new Vector3(0, 0, -1) : new Vector3(side == "Left" ? -1 : 1, 0, 0);
		bullet.transform.position = Health.transform.Find(side).position + from * distance + new Vector3(x, 0, 0);
		bullet.transform.rotation = Quaternion.LookRotation(-from);
		// Callers read health right after this call, so the 0.1 s wait must be long enough for the
		// bullet to arrive.
		Do("wait 0.1");
	}

	/// <summary>Runs frames until the gun spends a bullet, at most that many.</summary>
	static bool Shot(int frames) {
		// Returns false if the count has not dropped within the given number of frames. Shot(5)
		// false followed by Shot(2) true places the first shot on the sixth or seventh frame.
		int count = Gun.bulletCount;
		for(int i = 0; i < frames; i++) {
			Engine.Frame();
			if(Gun.bulletCount < count)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Before Play there is no GAMEPLAY screen. displayEnemykillCount tolerates that, but
	/// setHealthBar throws.
	/// </summary>
	[Fact]
	public void HudForwardersDriveTheirWidgets() {
		Menus.displayEnemykillCount();
		Assert.Throws<KeyNotFoundException>(() => Menus.setHealthBar(0.5f));
		Play(1);
		Assert.Equal(GameManager.GameState.MISSIONSTART, Game.GetCurrentGameState());
		Assert.Equal("HUD(Clone)", Host.Screens()["GAMEPLAY"].name);
		foreach(SoldierController soldier in Object.FindObjectsOfType(typeof(SoldierController)))
			soldier.enabled = false;
		Do("click TAP");

		Menus.updateBulletCountText(30, 12);
		Menus.displayEnemykillCount();
		// The label reads 12/30, the current count over the maximum, and the enemies label shows
		// mission one's 4.
		Assert.Equal("12/30 4", Text("bulletsLabel") + " " + Text("enemiesLabel"));
		Menus.setHealthBar(0.4f);
		Assert.Equal(0.4f, Hud("healthBar").transform.localScale.x);
		Health.health = 20;
		Menus.RefelHealth(1);
		Assert.True(Hud("healthBar").transform.localScale.x == 1 && Health.health == 100);
		Menus.BloodAnimation(BloodSpritesEnum.BloodSprites.LEFT, 1f);
		Do("wait 0.5");
		// Halfway through the one-second animation the left sprite's alpha lies between 0.4 and
		// 0.6.
		Assert.Equal(new[] { 6 }, Lit(0.4f));
		Assert.Empty(Lit(0.6f));
		Menus.deactivateBloodSprites();
		Assert.Empty(Lit(0));
		UserPrefs.currentShieldType = 8;
		UserPrefs.shield = 50;
		Menus.setShieldSprite();
		// The sprite scale follows shield/100: a shield of 50 gives 0.5.
		Assert.True(Hud("shieldSprite").activeSelf && Hud("shieldSprite").transform.localScale.x == 0.5f);
		UserPrefs.currentShieldType = 0;

		Menus.showHeadShot();
		Menus.displayDeathSprite();
		Menus.showObjectiveComplete("Area cleared", true);
		Menus.showText("Go");
		Menus.HideInstructionLabelText(0.5f);
		Do("wait 0.3");
		Assert.True(Hud("headShotSprite").activeSelf && Hud("deathSprite").activeSelf && Hud("objectivePopup").activeSelf);
		Assert.Equal("Area cleared Go", Text("objectivePopup/objectiveLabel") + " " + Text("InstructionLabel"));
		// By 1.1 s the head shot sprite is hidden and the instruction text, set to hide after 0.5
		// s, is empty.
		Do("wait 0.8");
		Assert.False(Hud("headShotSprite").activeSelf);
		Assert.Equal("", Text("InstructionLabel"));

		GameObject door = GameObject.Find("Door");
		Menus.activeActionButton(door.GetComponent<OpenDoorController>());
		Do("click actionButton");
		Assert.True(!Hud("actionButton").activeSelf && door.GetComponent<AudioSource>().isPlaying);

		Menus.showHideFlashBackTimer(true);
		Menus.showTriggerStatusDialog();
		Assert.True(Hud("flashBackTimer").activeSelf && Hud("triggerStatusDialog").activeSelf);
		Menus.hideTriggerStatusDialog();
		Menus.showHideAimTarget(false);
		Menus.deactivateSkipButton();
		Menus.disableJoyStick();
		Assert.False(Hud("triggerStatusDialog").activeSelf || Hud("Target").activeSelf || Hud("skipButton").activeSelf || Hud("joystick").activeSelf);
		Menus.enableJoyStick();
		Assert.True(Hud("joystick").activeSelf);

		TouchController touch = Hud("3rdPerson").GetComponent<TouchController>();
		Menus.DisablePlayerControls(false);
		Assert.False(touch.enabled);
		Menus.enablePlayerControles();
		Assert.True(touch.enabled);
		Menus.disableControlsOnLevelEnd();
		Assert.False(touch.enabled);
	}

	/// <summary>
	/// The five idle frames show that firing waits for the fire rate after the tap. Losing 2 or 3
	/// more bullets in the next 0.5 s shows it keeps firing while the boss stays in the sights.
	/// </summary>
	[Fact]
	public void GunFiresOncePerFireRateAtAnEnemyInItsSights() {
		Play(4);
		Do("aim Boss(Clone)/Body", "wait 0.5", "click TAP");
		Assert.Equal("30/30", Text("bulletsLabel"));
		GameObject boss = GameObject.Find("Boss(Clone)");
		Assert.False(Shot(5));
		Assert.True(Shot(2));
		Assert.Equal("red", Reticle());
		Assert.True(Flag(Gun.gameObject, "Fire") && Flag(boss, "HIT"));
		Assert.Equal("29/30 1", Text("bulletsLabel") + " " + MissionManager.totalHits);
		Assert.NotNull(GameObject.Find("impactFlesh(Clone)"));
		Assert.Contains(Engine.Objects, b => b.name == "EnemyBullet" && b.activeSelf && b.transform.forward == Camera.main.transform.forward);
		Do("wait 0.5");
		Assert.InRange(Gun.bulletCount, 26, 27);
		// The field of view narrows from 40 to 30–36 while on an enemy and returns to 40 on the
		// ground.
		Assert.InRange(Camera.main.fieldOfView, 30f, 36f);
		int left = Gun.bulletCount;
		Do("aim Ground", "wait 0.5");
		Assert.Equal("green", Reticle());
		Assert.Equal(40f, Camera.main.fieldOfView);
		Assert.Equal(left, Gun.bulletCount);

		Do("aim Boss(Clone)/Head", "wait 0.3");
		Assert.Equal(1, MissionManager.headShots);
		Assert.True(Flag(boss, "HEADSHOT") && Hud("headShotSprite").activeSelf && MissionManager.LastBullet);
		left = Gun.bulletCount;
		Do("aim Enemy(Clone)/Body", "wait 0.5");
		// Aiming at Enemy(Clone) spends no bullet.
		Assert.Equal(left, Gun.bulletCount);
	}

	[Fact]
	public void GunReloadsWhenEmptyAndActsOnWhatItHits() {
		Play(4);
		Do("aim Ground", "click TAP");
		Rigidbody body = Target("Crate", new Vector3(-2, 1.6f, 6)).AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		// The last bullet pushes the kinematic crate into physics with +z velocity and starts the
		// reload.
		Gun.bulletCount = 1;
		Do("aim Crate");
		Assert.True(Shot(12) && !body.isKinematic && body.useGravity && body.velocity.z > 0);
		Assert.True(Flag(Gun.gameObject, "Reload"));
		Assert.Equal("0/30", Text("bulletsLabel"));
		Do("wait 1.8");
		// The count is still 0 at 1.8 s and back to 30 by 2.1 s, so the reload ends in between.
		Assert.Equal(0, Gun.bulletCount);
		Do("wait 0.3");
		Assert.Equal("30/30", Text("bulletsLabel"));

		Do("aim Barrel");
		Assert.True(Shot(30));
		Do("wait 0.6");
		Assert.True(MissionManager.currentMission.enemyKilled == 2 && !GameObject.Find("Detonator"));
		GameObject boss = GameObject.Find("Boss(Clone)");
		Assert.False(Flag(boss, "DIE"));

		// The Body gets the Enemy tag, and the clip at sounds index 5 is the one expected when the
		// boss dies. The AudioSource on Game records it.
		boss.transform.Find("Body").gameObject.tag = "Enemy";
		AudioClip death = new AudioClip();
		Game.sounds = new AudioClip[] { null, null, null, null, null, death };
		AudioSource source = Game.gameObject.AddComponent<AudioSource>();
		Do("aim Boss(Clone)/Body");
		Assert.True(Shot(30) && Flag(boss, "DIE"));
		Assert.Same(death, source.lastOneShot);
	}

	[Fact]
	public void GunHoldsFireInMissionOneUntilTheTutorialAllowsItAndThenWinsTheMission() {
		Play(1);
		Do("aim TutorialTarget", "click TAP", "wait 1");
		// The gun has the target in view but keeps all 30 bullets until the tutorial reaches
		// FIRING_SHOOTING_TARGET.
		Assert.Equal("ShootingTarget", Gun.GetHitInfo().collider.tag);
		Assert.Equal(30, Gun.bulletCount);
		Assert.Equal("", Reticle());
		Do("wait 2.5");
		Assert.Equal(TutorialControl.TutorialState.AIM_COLOR_CHANGE_SUCCESSFUL, TutorialControl.Instance.currentState);
		Assert.Equal("red", Reticle());
		Assert.Equal(30, Gun.bulletCount);
		Do("wait 1");
		Assert.Equal(TutorialControl.TutorialState.FIRING_SHOOTING_TARGET, TutorialControl.Instance.currentState);
		Assert.True(Gun.bulletCount < 30);
		Assert.True(GameObject.Find("TutorialTarget").GetComponent<TutorialTargetController>().isHit);
		Do("wait 2", "aim Boss(Clone)/Body", "wait 6");
		Assert.Equal(TutorialControl.TutorialState.DONE, TutorialControl.Instance.currentState);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Game.GetCurrentGameState());
		Assert.Equal("MissionComplete(Clone)", Host.Screens()["LEVELCOMPLETE"].name);
	}

	[Fact]
	public void PoolHandsOutBulletsThatHurtThePlayerOnTheSideTheyHit() {
		Play(1);
		ObjectPoolNew pool = ObjectPoolNew.instance;
		// The five pooled bullets start inactive. Five active draws empty the pool: the sixth with
		// true gives null, and with false a new bullet is made.
		Assert.Equal(5, pool.pooledObjects[0].Count);
		Assert.All(pool.pooledObjects[0], b => Assert.True(b.name == "EnemyBullet" && !b.activeSelf));
		Assert.Null(pool.GetObjectForType("Rocket", false, Vector3.zero));
		GameObject flying = pool.GetObjectForType("EnemyBullet", true, new Vector3(0, 5, 30));
		Assert.True(flying.activeSelf && flying.transform.position == new Vector3(0, 5, 30));
		for(int i = 0; i < 4; i++)
			pool.GetObjectForType("EnemyBullet", true, new Vector3(0, 5, 60 + i));
		Assert.Null(pool.GetObjectForType("EnemyBullet", true, Vector3.zero));
		GameObject made = pool.GetObjectForType("EnemyBullet", false, new Vector3(0, 5, 80));
		Assert.True(made.name == "EnemyBullet" && made.transform.position == new Vector3(0, 5, 80));
		Do("wait 0.5");
		// The bullet went from z 30 to about 55 in 0.5 s, about 50 units per second.
		Assert.InRange(flying.transform.position.z, 54f, 56f);
		Do("wait 1.1");
		// The bullet made outside the pool joins it once it is spent, giving 6.
		Assert.Equal(6, pool.pooledObjects[0].Count);
		// A bullet taken from the pool again flies its whole distance again.
		GameObject shot = pool.pooledObjects[0][5];
		// The shortened dist must be reset when the bullet is drawn again. Otherwise it would not
		// still be active 0.2 s after reuse.
		shot.GetComponent<Bullet>().dist = 20;
		for(int i = 0; i < 6; i++)
			pool.GetObjectForType("EnemyBullet", true, new Vector3(0, 50, 100));
		Do("wait 0.5");
		Assert.Same(shot, pool.GetObjectForType("EnemyBullet", true, new Vector3(0, 50, 100)));
		Do("wait 0.2");
		Assert.True(shot.activeSelf);
		Do("wait 1.5");

		Collider[] sides = Health.GetComponentsInChildren<Collider>();
		for(int i = 0; i < sides.Length; i++) {
			Menus.deactivateBloodSprites();
			Fire(sides[i].name);
			// Each side collider costs 5 and lights the sprite with its own index, so health after
			// side i is 95 - 5i. The 55 that follows means eight sides (95 - 35 = 60, then -5).
			Assert.Equal(95 - 5 * i, Health.health);
			Assert.Equal(new[] { i }, Lit());
		}
		Menus.deactivateBloodSprites();
		Fire("Front", 3.3f, -0.6f);
		Assert.True(Health.health == 55 && Lit().Length == 1);
		Menus.deactivateBloodSprites();
		// A HIGH bullet costs 15 (55 to 40) and lights BOTTOM.
		Fire("Front", 0, 0, EnemyBulletDamage.HIGH);
		Assert.Equal(40f, Health.health);
		Assert.Equal(new[] { (int)BloodSpritesEnum.BloodSprites.BOTTOM }, Lit());
		UserPrefs.currentShieldType = 8;
		Fire("Left");
		// With shield type 8 the hit goes to the shield: health stays 40 and the shield reads 90,
		// scale 0.9.
		Assert.True(Health.health == 40 && UserPrefs.shield == 90 && Hud("shieldSprite").transform.localScale.x == 0.9f);
		UserPrefs.currentShieldType = 0;

		Do("click TAP", "wait 3");
		Assert.True(Health.health < 40f);
		// At 5 health the live enemies finish the player within 2 s, and the mission fails with
		// that reason.
		Health.health = 5;
		Do("wait 2");
		Assert.Equal(GameManager.GameState.LEVELFAIL, Game.GetCurrentGameState());
		Assert.Equal("You could not survive", MissionManager.missionFailedReason);
	}

	[Fact]
	public void ModeControllerPlacesAndSwapsTheShooters() {
		MissionManager.LastBullet = ModeController.isStoryModeActive = CivilianHandler.isCivilianKillingBegin = true;
		ModeController.HIGH_VALUE_TARGET_COUNT = 7;
		Play(4);
		ModeController modes = Modes;
		// Starting the mission clears these statics and sets the target count back to 1.
		Assert.False(MissionManager.LastBullet || ModeController.isStoryModeActive || CivilianHandler.isCivilianKillingBegin);
		Assert.Equal(1, ModeController.HIGH_VALUE_TARGET_COUNT);
		Transform first = modes.FirstShooter.transform, third = modes.ThirdShooter.transform;
		// The third-person shooter sits 1.25 below the first-person one and faces the same way.
		Assert.True(third.position == first.position + new Vector3(0, -1.25f, 0) && third.forward == first.forward);
		Assert.Same(modes.FirstPersonTarget, modes.getActivePlayer());
		Assert.Same(modes.FirstShooter, modes.getMainPlayer());
		// getEnemyBullet takes one of the five pooled bullets, leaving 4.
		Assert.True(modes.getEnemyBullet().activeSelf && ObjectPoolNew.instance.pooledObjects[0].Count == 4);
		modes.setMissionTotalKills(3);
		Assert.Equal("Enemies :3", modes.missionText.text);

		modes.gameObject.SendMessage("SwapControls");
		Assert.True(!modes.FirstShooter.activeSelf && modes.ThirdShooter.activeSelf);
		Assert.Same(modes.ThirdShooter, modes.getMainPlayer());
		modes.gameObject.SendMessage("SwapControls");
		Assert.True(modes.FirstShooter.activeSelf && !modes.ThirdShooter.activeSelf);

		modes.MovePlayer();
		Do("wait 2.9");
		// The move has not begun at 2.9 s and has reached x -83 by 7.1 s.
		Assert.Equal(0f, first.localPosition.x);
		Do("wait 4.2");
		Assert.Equal(-83f, first.localPosition.x);
		Assert.Equal(8f, modes.FirstShooter.GetComponent<DemoFppCharaCS>().aimHorz);
	}
}
