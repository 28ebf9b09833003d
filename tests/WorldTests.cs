/*
 * Drives whole-game scenarios with Do command strings and the Engine clock, then checks live scene
 * state. The scenarios cover the navigation arrow and hints, objective hand-over and doors, bomb
 * timing, map markers, camera pull near walls, touch blockers, grenades, small helper scripts,
 * shop item order and singleton lifetimes. Play puts a player into a chosen mission with enemies
 * frozen. Make builds inactive components whose fields a test fills before activating them. The
 * lookup properties search the scene on every read, so they follow objects that a load recreates.
 */
using UnityEngine;
using AnimationController;
using Xunit;

public class WorldTests : World {

	/// <summary>Plays that mission as a player who reached it; auto fire off and the enemies still, so no shot changes the fight.</summary>
	static void Play(int mission) {
		UserPrefs.isAutoFire = false;
		// The chained assignment makes the mission both current and the unlocked count. The loop
		// then fills the first slots with 1..mission, so Play(4) unlocks 1, 2, 3, 4.
		UserPrefs.currentMissionNo = UserPrefs.unlockedLevelsCount = mission;
		for(int i = 0; i < mission; i++)
			UserPrefs.unlockedLevels[i] = i + 1;
		Do("click PLAY", "click PLAY", "wait 1", "wait 1");
		// Soldiers exist only after the clicks and waits have loaded the level, so they are
		// disabled here rather than earlier. The TAP click comes after, starting the fight with
		// them still.
		foreach(SoldierController soldier in Object.FindObjectsOfType(typeof(SoldierController)))
			soldier.enabled = false;
		Do("click TAP");
	}

	/// <summary>An inactive object holding a T; the test sets its fields, then activates it.</summary>
	static T Make<T>(string name, Vector3 position) where T : Component {
		GameObject go = new GameObject(name);
		// Inactive before AddComponent, so Unity defers the component's Awake and OnEnable until
		// the test activates it with its fields already set.
		go.SetActive(false);
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Each property searches anew, so it never holds an object destroyed by a load; Feet is the
	/// object tagged ActivePlayer, not Player itself.
	/// </summary>
	static GameObject Player { get { return GameObject.Find("Player(Clone)"); } }
	static Transform Feet { get { return GameObject.FindWithTag("ActivePlayer").transform; } }
	static HudMenuManager Hud { get { return GameObject.Find("HUD(Clone)").GetComponent<HudMenuManager>(); } }
	static UILabel Instruction { get { return GameObject.FindWithTag("InstructionLabel").GetComponent<UILabel>(); } }
	static NavigationController Navigation { get { return GameObject.Find("NavigationController").GetComponent<NavigationController>(); } }

	/// <summary>The object is level, its yaw within that many degrees of facing the point (negative: further off).</summary>
	static void AssertFaces(Transform t, Vector3 point, float within = 2) {
		// Wraps the yaw difference into -180..180 before taking its size. For example, yaw 350
		// against a target bearing 10 gives (350 - 10 + 540) % 360 - 180 = -20, so off is 20.
		float off = System.Math.Abs((t.eulerAngles.y - Quaternion.LookRotation(point - t.position).eulerAngles.y + 540) % 360 - 180);
		Assert.Equal(0, t.eulerAngles.x, 2);
		// A positive within asserts off <= within. A negative one asserts off > -within, so -30
		// demands the object still be more than 30 degrees away.
		Assert.True(within > 0 ? off <= within : off > -within, "yaw off by " + off);
	}

	[Fact]
	public void ArrowPointsAtTheEnemiesLeftAndBlinksWhenTheMissionStarts() {
		AudioClip blinkSound = new AudioClip();
		Game.gameObject.AddComponent<AudioSource>();
		// Six slots so the ARROW_BLINK index fits. The clip is a fresh object, so lastOneShot can
		// be compared by reference.
		Game.sounds = new AudioClip[6];
		Game.sounds[(int)GameManager.SoundState.ARROW_BLINK] = blinkSound;
		Play(4);
		GameObject arrow = GameObject.FindWithTag("Arrow3D");
		Renderer arrowRenderer = arrow.GetComponentInChildren<Renderer>();
		Assert.False(arrowRenderer.enabled);
		// The arrow stays hidden until the player reaches x 20; 0.4 s later it is showing and the
		// blink sound has played once.
		Do("move 20 1.6 0", "wait 0.4");
		Assert.True(arrowRenderer.enabled);
		Assert.Same(blinkSound, Game.GetComponent<AudioSource>().lastOneShot);

		// In the last node the arrow turns to a visible enemy, then to the next as they die.
		Do("wait 1");
		AssertFaces(arrow.transform, Navigation.currentCheckPoint.position);
		// Bounded at six kills. Unity's bool conversion makes the loop stop once currentCheckPoint
		// is null or destroyed, and each kill gets 0.1 s for the next visible enemy to become the
		// checkpoint.
		for(int i = 0; i < 6 && Navigation.currentCheckPoint; i++) {
			Assert.Contains(Navigation.currentCheckPoint.gameObject, GameObject.Find("MiniMission").GetComponent<MiniMission>().enemyVisibleList);
			Navigation.currentCheckPoint.GetComponent<SoldierController>().LastDeath();
			Do("wait 0.1");
		}
		Assert.Null(Navigation.currentCheckPoint);
	}

	[Fact]
	public void ArrowStaysHiddenInTheFirstMissionsUntilIntroducedAndHintsShowOnEntering() {
		Play(1);
		// Found by path under the player, because FindWithTag does not return inactive objects.
		GameObject arrow = Player.transform.Find("PLAYER_first/Arrow3D").gameObject;
		Assert.False(arrow.activeSelf);
		Navigation.IntroduceNavigationArrow();
		Do("wait 1.1");
		Assert.True(arrow.activeSelf);
		Renderer arrowRenderer = arrow.GetComponentInChildren<Renderer>();
		// Two seconds into a blink the renderer is off, and 0.4 s later it is on again.
		Navigation.BlinkArrow();
		Do("wait 2");
		Assert.False(arrowRenderer.enabled);
		Do("wait 0.4");
		Assert.True(arrowRenderer.enabled);

		// Along the way: a hint with a blinking arrow, a once-only hint, then a node that becomes the checkpoint.
		Do("move 5 1.6 0");
		Assert.Equal("Move ahead", Instruction.text);
		Assert.False(GameObject.Find("HintArrow").GetComponent<Renderer>().enabled);
		// The hint text clears by itself within 10 s.
		Do("wait 10");
		Assert.Equal("", Instruction.text);
		Do("move 10 1.6 0");
		Assert.Equal("Keep going", Instruction.text);
		// The once-only hint's object is gone by the time the second hint shows.
		Assert.Null(GameObject.Find("NavigationText_New"));
		Do("move 15 1.6 0");
		Transform node = Navigation.currentCheckPoint;
		Assert.Equal("NavigationNode1", node.name);
		// Just after the node becomes the checkpoint, the arrow is still more than 30 degrees off.
		// One second later it is within 2, so it turns gradually rather than snapping.
		AssertFaces(arrow.transform, node.position, -30);
		Do("wait 1");
		AssertFaces(arrow.transform, node.position);
	}

	[Fact]
	public void ObjectiveHandsOverOnTheActionButtonAndTheDoorOpens() {
		Play(4);
		Do("move 25 1.6 0", "wait 1");
		GameObject objective = GameObject.Find("Objective");
		ObjectiveAcived acived = objective.GetComponent<ObjectiveAcived>();
		AudioSource sound = objective.GetComponent<AudioSource>();
		Assert.Equal("Reach the objective", Instruction.text);
		Assert.True(sound.isPlaying && sound.loop && Hud.actionButton.activeSelf);
		// Stepping 5 units away along z stops the looping sound, and stepping back restarts it, so
		// the sound follows the player's distance.
		Player.transform.position += new Vector3(0, 0, 5);
		Do("wait 0.1");
		Assert.False(sound.isPlaying);
		Player.transform.position -= new Vector3(0, 0, 5);
		Do("wait 0.1");
		Assert.True(sound.isPlaying);

		// Every optional target the objective acts on is filled in here, so a single action click
		// exercises all of its hand-over steps.
		acived.civlian = new GameObject("Civilian");
		acived.civlian.transform.position = new Vector3(3, 0.5f, 3);
		acived.civlianActiveState = true;
		acived.hurdle = new GameObject("Hurdle");
		acived.hurdles = new[] { new GameObject("Hurdle1"), new GameObject("Hurdle2") };
		acived.NoOfHurdles = 2;
		acived.objectToDeploay = new GameObject("Deployed");
		acived.nextObjective = new GameObject("NextObjective");
		acived.objectToDeploay.SetActive(false);
		acived.nextObjective.SetActive(false);
		acived.nextObjectiveTextToDisplay = "Next";
		acived.nextObjec = ObjectiveAcived.NextObjective.LOOK_ENEMY;
		Do("click actionButton");
		Assert.True(Hud.objectivePopup.activeSelf);
		Assert.Equal("Objective reached", Hud.objectiveLabel.text);
		Assert.False(acived.objectiveIndicator.activeSelf || acived.hurdle.activeSelf || acived.hurdles[0].activeSelf || acived.hurdles[1].activeSelf || sound.isPlaying);
		Vector3 camera = Camera.main.transform.position;
		// The civilian is set 5 units ahead of the camera along z at height 0.5, turned with yaw
		// 180 to face back toward it.
		Assert.Equal(new Vector3(camera.x, 0.5f, camera.z + 5), acived.civlian.transform.position);
		Assert.Equal(180, acived.civlian.transform.eulerAngles.y, 1);
		Assert.Equal(TutorialControl.TutorialState.CAMERA_THIRD_TUTORIAL, TutorialControl.Instance.currentState);
		Assert.Equal(3, TutorialControl.lookAtNo);
		Assert.True(acived.objectToDeploay.activeSelf);
		Assert.Equal(GameObject.Find("objectDeployPoint").transform.position, acived.objectToDeploay.transform.position);
		// The mission marks the objective done after 1 s. The next objective appears, and the old
		// one deactivates, only after a further 3.1 s.
		Do("wait 1");
		Assert.True(MissionManager.currentMission.IsObjectiveAciveDone);
		Assert.False(acived.nextObjective.activeSelf);
		Do("wait 3.1");
		Assert.True(acived.nextObjective.activeSelf && !objective.activeSelf);
		Assert.Equal("Next", Hud.objectiveLabel.text);
		Assert.StartsWith("N", Instruction.text);

		OpenDoorController door = GameObject.Find("Door").GetComponent<OpenDoorController>();
		// At x 0, z -10 the action button opens the door. Halfway through, door1's local yaw is
		// 40..50. After 2 s it rests at 90, door2's world yaw is 270, and the door sound has
		// stopped.
		Do("move 0 1.6 -10", "click actionButton", "wait 1");
		Assert.InRange(door.door1.transform.localEulerAngles.y, 40, 50);
		Assert.True(door.GetComponent<AudioSource>().isPlaying);
		Do("wait 1");
		Assert.Equal(90, door.door1.transform.localEulerAngles.y, 2);
		Assert.Equal(270, door.door2.transform.eulerAngles.y, 2);
		Assert.False(door.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ZeroEnemyCheckpointRefusesAndLevelEndObjectiveEndsTheMission() {
		Play(1);
		ObjectiveAcived acived = GameObject.Find("Objective").GetComponent<ObjectiveAcived>();
		acived.isZeroEnemyCheckPoint = true;
		// With isZeroEnemyCheckPoint set, the action click is refused with an instruction and the
		// indicator stays on.
		Do("move 25 1.6 0", "click actionButton", "wait 2");
		Assert.Equal("Finish your job to complete this mission", Instruction.text);
		Assert.True(acived.objectiveIndicator.activeSelf);

		acived.isZeroEnemyCheckPoint = false;
		acived.isLevelEndObjective = acived.isTutorialPoint = true;
		TutorialControl.Instance.SetState(TutorialControl.TutorialState.MOVE_DOWNSTAIRS);
		// Success is called directly, skipping the action click, to test the level-end path with
		// the tutorial set to MOVE_DOWNSTAIRS.
		acived.Success();
		Assert.False(Hud.objectivePopup.activeSelf);
		Assert.Equal(TutorialControl.TutorialState.MOVE_SUCCESSFUL, TutorialControl.Instance.currentState);
		// The timer freezes between 1.4 s and 1.6 s after success. The level is complete 2 s
		// later.
		Do("wait 1.4");
		Assert.False(TimerControl.isTimeFroozen);
		Do("wait 0.2");
		Assert.True(TimerControl.isTimeFroozen);
		Do("wait 2");
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Game.GetCurrentGameState());
	}

	[Fact]
	public void MapMarkersFollowTheirTargets() {
		Play(4);
		Transform vehicle = new GameObject("Vehicle").transform, other = new GameObject("Other").transform;
		vehicle.position = new Vector3(3, 0, 7);
		vehicle.localEulerAngles = new Vector3(0, 30, 0);
		other.position = new Vector3(-4, 0, 9);
		MapHandler[] markers = new MapHandler[5];
		for(int i = 0; i < 5; i++) {
			markers[i] = Make<MapHandler>("Marker" + i, new Vector3(0, 50, 0));
			// The loop casts i to the enum, so the five markers cover MapObjects values 0..4. Only
			// the last one tracks other.
			markers[i].targetType = (MapHandler.MapObjects)i;
			markers[i].target = i == 4 ? other : vehicle;
			markers[i].gameObject.SetActive(true);
		}
		markers[0].secondaryTarget = other;
		Do("wait 0.1");
		// Marker 0 takes the vehicle's x and z at its own height of 50, and its yaw is the
		// vehicle's 30 plus 180.
		Assert.Equal(new Vector3(3, 50, 7), markers[0].transform.position);
		Assert.Equal(210, markers[0].transform.localEulerAngles.y, 2);
		// Marker type 3 replaces its vehicle target with the active player's feet.
		Assert.Same(Feet, markers[3].target);
		// The second pass checks the same rules after the player, vehicle and other have all
		// moved, so the markers track targets each frame rather than once.
		for(int i = 0; i < 2; i++) {
			Assert.Equal(vehicle.position + new Vector3(0, 50, 0), markers[1].transform.position);
			Assert.Equal(new Vector3(Feet.position.x, 50, Feet.position.z), markers[2].transform.position);
			Assert.Equal(new Vector3(-4, 50, 9), markers[4].transform.position);
			Player.transform.position += new Vector3(2, 0, 1);
			vehicle.position = other.position = new Vector3(1, 0, 1);
			Do("wait 0.1");
		}
		// Each call swaps target and secondaryTarget, so two calls restore the vehicle.
		markers[0].SwitchToSecondaryTarget();
		Assert.Same(other, markers[0].target);
		markers[0].SwitchToSecondaryTarget();
		Assert.Same(vehicle, markers[0].target);
		markers[1].updateTarget(Feet);
		Assert.Same(Feet, markers[1].target);
	}

	[Fact]
	public void TouchingTheWallPullsTheCameraInAndLeavingPushesItOut() {
		Play(4);
		Transform bodyBone = Player.transform.Find("ThirdShooter/bodyBone");
		string[] moves = { "move -14 1.6 0", "wait 0.2", "move 0 1.6 0", "wait 0.2" };
		// The bone's local z after each step. At x -14 it reads -4.0 at once and is pulled in to
		// -1.5 after 0.2 s. Back at x 0 it reads -2.1, then -4.6 after 0.2 s.
		float[] pulls = { -4.0f, -1.5f, -2.1f, -4.6f };
		for(int i = 0; i < 4; i++) {
			Do(moves[i]);
			Assert.Equal(pulls[i], bodyBone.localPosition.z, 3);
		}
	}

	[Fact]
	public void TouchBlockersClearTheirLabelAndTurnTheTouchControllerOff() {
		Play(4);
		TouchController touch = Hud.touchController;
		foreach(System.Type type in new[] { typeof(disableTouch), typeof(DisableTouch2) }) {
			UILabel label = Make<UILabel>(type.Name, Vector3.zero);
			label.text = "blocker";
			label.gameObject.AddComponent(type);
			label.gameObject.SetActive(true);
			// One frame runs the blocker's start-up, which empties the label's text.
			Engine.Frame();
			Assert.Equal("", label.text);
			Do("press " + type.Name);
			Assert.False(touch.enabled);
			// Re-enabled before release, so what the release itself does to the controller shows.
			touch.EnableController();
			Do("release " + type.Name);
			// After release the controller is on only for DisableTouch2; disableTouch leaves it
			// off.
			Assert.Equal(type == typeof(DisableTouch2), touch.enabled);
		}
	}

	[Fact]
	public void TheGrenadeButtonThrowsAGrenadeAlongTheCamerasFacing() {
		Play(4);
		Do("click grenadeButton", "wait 0.02");
		Rigidbody grenade = GameObject.Find("Grenade(Clone)").GetComponent<Rigidbody>();
		// The throw sets z velocity 10. The y velocity equals 0.04 s of gravity, 9.81 * 0.04 =
		// 0.3924 downward, and the grenade has moved ahead and dropped below eye height 1.6.
		Assert.Equal(10f, grenade.velocity.z, 3);
		Assert.Equal(-9.81f * 0.04f, grenade.velocity.y, 3);
		Assert.True(grenade.transform.position.z > 0.19f && grenade.transform.position.y < 1.6f);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ABombMissionsBombGoesOffUnlessTheObjectiveDefusesItInTime(bool defused) {
		Play(9);
		// Mission 9's bomb runs out near 60 s. Acting at x 25, where the objective is, keeps the
		// game running. Acting at x 0 misses it, and the level fails.
		Do("wait 59", "move " + (defused ? 25 : 0) + " 1.6 0", "click actionButton", "wait 1.1");
		Assert.Equal(defused ? GameManager.GameState.GAMEPLAY : GameManager.GameState.LEVELFAIL, Game.GetCurrentGameState());
	}

	[Fact]
	public void SmallScriptsDoTheirOneJob() {
		SimpleRotatorCS rotator = new GameObject("Rotator").AddComponent<SimpleRotatorCS>();
		ObjectMovement mover = new GameObject("Mover").AddComponent<ObjectMovement>();
		OffMeshRendrers hider = new GameObject("Hider").AddComponent<OffMeshRendrers>();
		GameObject child = new GameObject("Child");
		child.transform.parent = hider.transform;
		Renderer[] renderers = { hider.gameObject.AddComponent<Renderer>(), child.AddComponent<Renderer>() };
		PerFrameRaycast ray = new GameObject("Ray").AddComponent<PerFrameRaycast>();
		GameObject box = new GameObject("Box");
		box.transform.position = new Vector3(0, 0, 5);
		box.AddComponent<BoxCollider>();
		Animation animation = new GameObject("Button").AddComponent<Animation>();
		animation.gameObject.AddComponent<ButtonScript>();
		Flags flags = new GameObject("Flags").AddComponent<Flags>();
		flags.pose = ActionPose.SAFE;
		// One second runs the scripts. The rotator turns 90 degrees, the mover reaches x 2, and
		// the renderers are hidden while the object stays active. The ray hits the default unit
		// box at z 5 on its near face, 4.5 away.
		Engine.Run(1);
		Assert.Equal(90, rotator.transform.eulerAngles.y, 1);
		Assert.Equal(2, mover.transform.position.x, 1);
		Assert.False(renderers[0].enabled || renderers[1].enabled || !hider.gameObject.activeSelf);
		Assert.Same(box.GetComponent<BoxCollider>(), ray.GetHitInfo().collider);
		Assert.Equal(4.5f, ray.GetHitInfo().distance, 3);
		box.SetActive(false);
		// A frame after the box deactivates, the ray reports no collider.
		Engine.Frame();
		Assert.Null(ray.GetHitInfo().collider);
		animation.gameObject.SendMessage("Animate");
		Assert.True(animation.isPlaying);
		Assert.Equal(ActionPose.SAFE, flags.getPose());
		// The mover still exists at 4.9 s in total and is destroyed by 5.1 s.
		Engine.Run(3.9f);
		Assert.True(mover);
		Engine.Run(0.2f);
		Assert.False(mover);
	}

	[Fact]
	public void ShopItemsListWeaponsThenMedKitPacksThenShields() {
		Item[] items = WeaponController.itemsList;
		int weapons = WeaponController.weaponsCount, kits = Constants.medicalKitPacks.Length;
		Assert.Equal(weapons + kits + Constants.sheildPrices.Length, items.Length);
		for(int i = 0; i < weapons; i++)
			Assert.Same(WeaponController.weaponsList[i], items[i]);
		for(int i = 0; i < kits; i++) {
			HealthKit kit = (HealthKit)items[weapons + i];
			Assert.Equal(Constants.medicalKitPacks[i], kit.HealthKitCount);
			Assert.Equal(Constants.medicalKitPacks[i], kit.PackCount);
			Assert.Equal(Constants.medicalKitPacksPrice[i], kit.Price);
		}
		for(int i = 0; i < Constants.sheildPrices.Length; i++)
			Assert.Equal(Constants.sheildPrices[i], ((Shield)items[weapons + kits + i]).Price);
		// Setting HealthKitCount to 2 leaves PackCount at 3, so the two counts are stored
		// separately.
		HealthKit healthKit = new HealthKit(3, 3600, "Med-Kit x3", 3, "medkit2");
		healthKit.HealthKitCount = 2;
		Assert.Equal("Med-Kit x3 medkit2 2 3", healthKit.Name + " " + healthKit.SpriteName + " " + healthKit.HealthKitCount + " " + healthKit.PackCount);
	}

	/// <summary>
	/// Test-only subclasses, so each singleton base is exercised with a type of its own.
	/// </summary>
	class SceneOnly : SingeltoBaseDestroy<SceneOnly> {
	}

	class Kept : SingeltonBase<Kept> {
	}

	// Reads the singletons in its Awake, before their own Awake has run.
	class EarlyReader : MonoBehaviour {
		/// <summary>
		/// Holds what the two Instance getters returned during Awake.
		/// </summary>
		internal Component[] found;
		void Awake() { found = new Component[] { SceneOnly.Instance, Kept.Instance }; }
	}

	[Fact]
	public void SingletonsFindOrMakeTheirOneInstanceAndOnlyTheBaseOneOutlivesALoad() {
		Assert.Same(Game, Object.FindObjectOfType(typeof(GameManager)));
		// One frame after adding the duplicates, the extra GameManager and the second SceneOnly
		// are destroyed. The first one placed stays as the instance.
		new GameObject("Copy").AddComponent<GameManager>();
		SceneOnly placed = new GameObject("Placed").AddComponent<SceneOnly>();
		SceneOnly second = new GameObject("Second").AddComponent<SceneOnly>();
		Engine.Frame();
		Assert.Single(Object.FindObjectsOfType(typeof(GameManager)));
		Assert.Same(placed, SceneOnly.Instance);
		Assert.False(second);

		GameManager game = Game;
		// After loading the mission, the GameManager survives but the placed SceneOnly does not.
		// Asking for the instance then creates a new one hidden with HideAndDontSave.
		Do("click PLAY", "click PLAY", "wait 1");
		Assert.Same(game, Game);
		Assert.False(placed);
		SceneOnly made = SceneOnly.Instance;
		Assert.True(made);
		Assert.Equal(HideFlags.HideAndDontSave, made.gameObject.hideFlags);

		Object.Destroy(made.gameObject);
		GameObject holder = new GameObject("Holder"), child = new GameObject("Child");
		// The holder starts inactive so that activating it runs the parent's Awake before the
		// child's. The reader therefore asks for the instances first and must receive the child's
		// existing components, not fresh ones, and both must survive their own Awake.
		holder.SetActive(false);
		EarlyReader reader = holder.AddComponent<EarlyReader>();
		child.transform.parent = holder.transform;
		SceneOnly early = child.AddComponent<SceneOnly>();
		Kept kept = child.AddComponent<Kept>();
		Engine.Frame();
		holder.SetActive(true);
		Engine.Frame();
		Assert.Equal(new Component[] { early, kept }, reader.found);
		Assert.True(early && kept);
		Assert.Same(early, SceneOnly.Instance);
	}
}
