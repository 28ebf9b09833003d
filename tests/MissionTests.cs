/*
 * Plays real missions and checks how enemies spawn, start, take cover and come back, and how
 * timers, bombs, explosives and deaths end a mission. Play unlocks every mission up to the one
 * asked for and runs frames until the MiniMission object exists, returning before its Start. That
 * is why tests change area or spawner fields right after Play and before their first wait.
 * Soldiers maps the area's enemyVisibleList to SoldierControllers in list order, so an index such
 * as s[2] stands for the same enemy throughout a test; in mission 1 that is the boss. Animation
 * checks read the Animator bool named after a CharacterAnimationEnum value.
 */
using System.Linq;
using AnimationController;
using MissionControler;
using UnityEngine;
using Xunit;

public class MissionTests : World {

	/// <summary>Plays the mission from the missions screen; returns the area once its scene is built, before its Start.</summary>
	static MiniMission Play(int missionNo) {
		// The chained assignment sets both the current mission and the unlocked count to
		// missionNo.
		UserPrefs.currentMissionNo = UserPrefs.unlockedLevelsCount = missionNo;
		// Fills slots with mission numbers 1 to missionNo; for example, 3 gives 1, 2, 3.
		for(int i = 0; i < missionNo; i++)
			UserPrefs.unlockedLevels[i] = i + 1;
		Do("click PLAY", "click PLAY");
		// Bounded at 500 frames, so a scene that never builds ends the loop instead of spinning
		// forever.
		for(int i = 0; i < 500 && !GameObject.Find("MiniMission"); i++)
			Engine.Frame();
		return GameObject.Find("MiniMission").GetComponent<MiniMission>();
	}

	static SoldierController[] Soldiers(MiniMission area) {
		return area.enemyVisibleList.Select(e => e.GetComponent<SoldierController>()).ToArray();
	}

	static EnemySelfCreator Creator(string name) {
		return GameObject.Find(name).GetComponent<EnemySelfCreator>();
	}

	static bool Playing(SoldierController soldier, CharacterAnimationEnum state) {
		return soldier.GetComponent<Animator>().GetBool(state.ToString());
	}

	static string FailReason() {
		return Host.Screens()["LEVELFAIL"].GetComponent<MissionFailMenuManager>().reasonLabel.text;
	}

	[Fact]
	public void EnemiesSpawnAtTheirMarkersRegisterWithTheirAreaAndComeBackWhileRespawnsRemain() {
		MiniMission area = Play(1);
		Do("wait 1");
		SoldierController[] s = Soldiers(area);
		Transform destination = GameObject.Find("Destination").transform, spawnPoint = GameObject.Find("SpawnPoint").transform;
		// Four kills are needed while three enemies are visible, so a death must bring an enemy
		// back.
		Assert.Equal(4, MissionManager.currentMission.TotalEnemiesToKill);
		Assert.Equal(1, ModeController.HIGH_VALUE_TARGET_COUNT);
		Assert.Equal("Boss(Clone)", s[2].name);
		Assert.Equal(AnimationEnums.EnemyHealth.VERYHIGH, s[2].health);
		Assert.Equal(new Vector3(5, 0, 30), s[2].transform.position);
		// The walker starts running toward Destination with the WALK bool set, and has passed
		// below z 25 within the first second.
		Assert.True(s[0].isRunning && Playing(s[0], CharacterAnimationEnum.WALK) && s[0].transform.position.z < 25);
		Assert.Equal(destination, s[0].getDestination());
		Assert.False(s[1].isRunning);
		Assert.Equal(GameObject.Find("IdleEnemy").transform, s[1].getDestination());

		// Waits out the briefing, taps it, then moves the player to x 20.
		Do("wait 1.1", "click TAP", "move 20 1.6 0");
		// The dead walker is reused rather than replaced: it stays in the list and runs from
		// within 5 units of SpawnPoint with RUNANDATTACK.
		s[0].animate(CharacterAnimationEnum.DIE);
		Do("wait 1");
		Assert.Equal("WalkingEnemy down", GameObject.FindWithTag("InstructionLabel").GetComponent<UILabel>().text);
		Assert.Contains(s[0].gameObject, area.enemyVisibleList);
		Assert.True(s[0].isRunning && Playing(s[0], CharacterAnimationEnum.RUNANDATTACK));
		Assert.Equal(destination, s[0].getDestination());
		Assert.True(Vector3.Distance(s[0].transform.position, spawnPoint.position) < 5);

		s[1].animate(CharacterAnimationEnum.DIE);
		// A cover request with no cover leaves the boss standing rather than running.
		area.shouldITakeCover(s[2].gameObject, null, true);
		Do("wait 4");
		Assert.Equal(2, MissionManager.currentMission.enemyKilled);
		Assert.DoesNotContain(s[1].gameObject, area.enemyVisibleList);
		// The dead idle enemy has left the list but its object still exists.
		Assert.True(s[1]);
		Assert.False(s[2].isRunning);
		// The NavigationController's current checkpoint ends up in the area's list.
		Assert.Contains(((NavigationController)Object.FindObjectOfType(typeof(NavigationController))).currentCheckPoint.gameObject, area.enemyVisibleList);

		// A stand-alone enemy uses up no respawn, and leaves the area's list.
		area.totalInvisibleEnemy = 1;
		s[0].isStandAlone = true;
		s[0].animate(CharacterAnimationEnum.DIE);
		Do("wait 0.1");
		Assert.DoesNotContain(s[0].gameObject, area.enemyVisibleList);
		Assert.Equal(1, area.totalInvisibleEnemy);
	}

	[Fact]
	public void StancesSetHowEnemiesStartAndADivertSendsAnEnemyOnAndLetsShotsPass() {
		MiniMission area = Play(1);
		Transform destination = GameObject.Find("Destination").transform;
		EnemySelfCreator runner = Creator("IdleEnemy"), attacker = Creator("HighValueTarget");
		// Stances are set on the spawners before the first frame, which works only because Play
		// returns before their Start.
		runner.enemyStartingStance = EnemyStartingStance.RUN;
		runner.preferedDestination = destination;
		runner.actionPose = ActionPose.SAFE;
		runner.transform.position = new Vector3(0, 3, 20);
		attacker.enemyStartingStance = EnemyStartingStance.ATTACK;
		attacker.transform.position = new Vector3(5, 0, 80);
		Do("wait 0.5");
		SoldierController[] s = Soldiers(area);
		// A RUN start waits: at 0.5 s the runner still stands in its SAFE pose on the ground,
		// lifted from y 3 to 0, and it runs toward Destination by 1.1 s.
		Assert.False(s[1].isRunning);
		Assert.True(s[1].GetComponent<Animator>().GetBool("SAFE"));
		Assert.Equal(0, s[1].transform.position.y);
		// ATTACK makes the far-off attacker at z 80 in range and able to attack at once.
		Assert.True(s[2].inRange && s[2].isAttackEnabled);
		Do("wait 0.6");
		Assert.True(s[1].isRunning && Playing(s[1], CharacterAnimationEnum.RUNANDATTACK));
		Assert.Equal(destination, s[1].getDestination());
		Do("wait 4");
		Assert.Equal("Cover", s[0].getDestination().name);
		// A pooled enemy bullet fired along -z past the enemies; the test passes only if no
		// exception is logged while it flies.
		ObjectPoolNew.instance.GetObjectForType("EnemyBullet", false, new Vector3(-5, 1, 20)).transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
		Do("wait 0.5");
		Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(5, true)]
	public void HiddenEnemiesShowOnceThePlayerStaysInTheirAreaOrAtOnceWhereEnemiesStartMoving(int missionNo, bool atOnce) {
		MiniMission area = Play(missionNo);
		// The area now activates on trigger after 3 s. Mission 1 keeps its enemies hidden until
		// then; mission 5, passed as atOnce, shows them at once.
		area.isToActiveOnTrigger = true;
		area.timeToEnable = 3;
		Do("wait 1");
		Assert.Equal(4, MissionManager.currentMission.TotalEnemiesToKill);
		Assert.All(area.enemyVisibleList, e => Assert.Equal(atOnce, e.activeSelf));
		Do("wait 2.5");
		Assert.All(area.enemyVisibleList, e => Assert.True(e.activeSelf));
	}

	[Fact]
	public void PastTheTutorialEnemiesTakeCoverUntilTheLastBulletAndTheDeadAreRemoved() {
		MiniMission area = Play(4);
		Do("wait 1.1", "click TAP", "aim Door");
		SoldierController[] s = Soldiers(area);
		Transform destination = GameObject.Find("Destination").transform;
		// In mission 4, past the tutorial, a cover request with no cover sends the enemy running
		// to Destination.
		area.shouldITakeCover(s[1].gameObject, null, true);
		Assert.True(s[1].isRunning && Playing(s[1], CharacterAnimationEnum.RUNANDATTACK));
		Assert.Equal(destination, s[1].getDestination());
		s[0].animate(CharacterAnimationEnum.DIE);
		s[1].animate(CharacterAnimationEnum.DIE);
		// The dead enemy still exists at 2.9 s and is gone by 3.1 s, which brackets its removal
		// delay.
		Do("wait 2.9");
		Assert.True(s[1]);
		Do("wait 0.2");
		Assert.False(s[1]);
		s[2].animate(CharacterAnimationEnum.DIE);
		// With every enemy down, a cover request sends the enemy to Destination and ignores the
		// SpawnPoint cover given.
		area.shouldITakeCover(s[0].gameObject, GameObject.Find("SpawnPoint").transform, true);
		Assert.Equal(destination, s[0].getDestination());
	}

	[Fact]
	public void InMissionTwoABackupEnemyRunsAfterTwoSecondsAndADeathMovesThePlayer() {
		MiniMission area = Play(2);
		// The backup is still standing at 1.8 s and running to Destination by 2.1 s.
		Do("wait 1.8");
		SoldierController backup = Soldiers(area)[1];
		Assert.False(backup.isRunning);
		Do("wait 0.3");
		Assert.True(backup.isRunning && Playing(backup, CharacterAnimationEnum.RUNANDATTACK));
		Assert.Equal(GameObject.Find("Destination").transform, backup.getDestination());
		Do("click TAP", "aim Door");
		Soldiers(area)[0].animate(CharacterAnimationEnum.DIE);
		Do("wait 7.2");
		// After the death the player has moved to local x -83, checked to two decimal places.
		Assert.Equal(-83, GameObject.Find("PLAYER_first").transform.localPosition.x, 2);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheFinalObjectiveCompletesTheMissionOnceTheFightIsOver(bool bossFirst) {
		MiniMission area = Play(3);
		GameObject obstacle = new GameObject("Obstacle"), next = new GameObject("NextObjective");
		// The next objective starts inactive so that its activation at the end of the fight can be
		// observed.
		next.SetActive(false);
		area.invisibleObstacle = obstacle;
		area.objectiveOnMissionComplete = next;
		Do("wait 1.1", "click TAP", "move 25 1.6 0", "aim Door");
		SoldierController[] s = Soldiers(area);
		if(bossFirst) {
			s[2].animate(CharacterAnimationEnum.DIE);
			Assert.True(MissionManager.LastBullet);
		}
		// The action button finishes the objective; the mission completes within 3.1 s only if the
		// high-value target is already dead.
		Do("click actionButton", "wait 3.1");
		Assert.True(MissionManager.currentMission.IsObjectiveAciveDone);
		Assert.Equal(bossFirst ? GameManager.GameState.LEVELCOMPLETE : GameManager.GameState.GAMEPLAY, Game.GetCurrentGameState());
		if(bossFirst)
			return;
		// Concat lists each soldier twice, so every enemy dies twice; a repeated death must still
		// leave the list empty.
		foreach(SoldierController soldier in s.Concat(s))
			soldier.animate(CharacterAnimationEnum.DIE);
		Assert.Empty(area.enemyVisibleList);
		Assert.Equal(TutorialControl.TutorialState.DISABLE_ENEMY, TutorialControl.Instance.currentState);
		// Ending the fight hides the obstacle, shows the next objective and creates the flashback
		// camera and timer; LEVELCOMPLETE follows 2.1 s later.
		Assert.False(obstacle.activeSelf);
		Assert.True(next.activeSelf && GameObject.Find("FlashBackCamera") && GameObject.Find("flashBackTimer"));
		Do("wait 2.1");
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Game.GetCurrentGameState());
	}

	[Fact]
	public void TheLastHighValueTargetsDeathEndsTheFightAndTheMissionCompletes() {
		MiniMission area = Play(1);
		Do("wait 1.1", "click TAP");
		Soldiers(area)[2].animate(CharacterAnimationEnum.DIE);
		Assert.True(MissionManager.LastBullet);
		// Completion comes between 1.9 and 2.1 s after the last bullet, and it disables the
		// third-person touch controls.
		Do("wait 1.9");
		Assert.Equal(GameManager.GameState.GAMEPLAY, Game.GetCurrentGameState());
		Do("wait 0.2");
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Game.GetCurrentGameState());
		Assert.False(GameObject.Find("3rdPerson").GetComponent<TouchController>().enabled);
		Assert.True(Host.Screens()["LEVELCOMPLETE"]);
	}

	[Theory]
	[InlineData(10, GameManager.GameState.LEVELCOMPLETE)]
	[InlineData(7, GameManager.GameState.LEVELFAIL)]
	public void TheMissionTimerRunsFromTheTapAndItsEndDecidesTheMission(int missionNo, GameManager.GameState end) {
		// The area is disabled so that no fight interferes and only the timer decides the mission.
		Play(missionNo).gameObject.SetActive(false);
		int time = MissionManager.currentMission.missionInfo.totalTime;
		// The 5 s before the TAP don't count: the mission is still running 0.1 s before totalTime
		// has passed since the TAP, and it has ended 2.2 s later.
		Do("wait 5", "click TAP", "wait " + (time - 0.1f));
		Assert.Equal(GameManager.GameState.GAMEPLAY, Game.GetCurrentGameState());
		Do("wait 2.2");
		Assert.Equal(end, Game.GetCurrentGameState());
		if(end == GameManager.GameState.LEVELFAIL)
			Assert.Equal(Constants.MISSION_FAIL_TIMEUP, FailReason());
	}

	[Fact]
	public void ThePlayerShotDownFailsTheMission() {
		Play(1);
		// Left idle for 30 s after the TAP, the player is shot down.
		Do("wait 1.1", "click TAP", "wait 30");
		Assert.Equal(GameManager.GameState.LEVELFAIL, Game.GetCurrentGameState());
		Assert.Equal("You could not survive", FailReason());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ATimedBombNotStoppedInTimeFailsTheMission(bool stopped) {
		Play(1);
		GameObject bomb = new GameObject("Bomb"), core = new GameObject("Core");
		core.transform.parent = bomb.transform;
		DetonatorController detonator = bomb.AddComponent<DetonatorController>();
		detonator.isMissionTimedBomb = true;
		detonator.bomb = core;
		detonator.timeToExplode = 3;
		// The 4 s before the TAP don't count toward the bomb's 3 s. Just before it goes off, the
		// core is deactivated when stopped is true, and an inactive core doesn't fail the mission.
		Do("wait 4", "click TAP", "wait 2.9");
		core.SetActive(!stopped);
		Assert.Equal(GameManager.GameState.GAMEPLAY, Game.GetCurrentGameState());
		Do("wait 0.2");
		Assert.Equal(stopped ? GameManager.GameState.GAMEPLAY : GameManager.GameState.LEVELFAIL, Game.GetCurrentGameState());
		if(!stopped)
			Assert.Equal("Bomb Exploded", FailReason());
	}

	[Fact]
	public void AShotExplosiveKillsTheEnemiesWithinItsBlastRadius() {
		MiniMission area = Play(1);
		Do("wait 1.1", "click TAP");
		GameObject barrel = new GameObject("Barrel");
		barrel.transform.position = new Vector3(1, 0, 20);
		DetonatorController detonator = barrel.AddComponent<DetonatorController>();
		// A barrel at (1, 0, 20) with radius 3 reaches only the idle enemy, which dies, returns to
		// SpawnPoint's z, and the barrel is deactivated.
		detonator.blastRadius = 3;
		SoldierController idle = Soldiers(area)[1];
		detonator.WaitBeforExplode();
		Do("wait 0.6");
		Assert.Equal(1, MissionManager.currentMission.enemyKilled);
		Assert.Equal(GameObject.Find("SpawnPoint").transform.position.z, idle.transform.position.z, 0);
		Assert.False(barrel.activeSelf);
	}
}
