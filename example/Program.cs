// The host's part: Unity itself loads the scenes and sends the taps; scene files are not written,
// so each scene's objects are built here, and host events come from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builders create each object inactive, set its components' fields, then activate it, so Awake and
/// OnEnable run on finished fields; a child activated under an inactive parent wakes only together
/// with that parent.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Scenes are indexed in registration order, so the menus are index 0; both gameplay names
	/// build the same layout.
	/// </summary>
	public static void Register() {
		Engine.AddScene(Constants.SCENE_MENU, BuildMenus);
		Engine.AddScene("SubWay", BuildGameplay);
		Engine.AddScene("cop_simulator_01", BuildGameplay);
	}

	/// <summary>The menus scene: one object with GameManager and MenuManager.</summary>
	public static void BuildMenus() {
		GameObject go = new GameObject("GameManager");
		// The object stays inactive while components are added, so MenuManager's Awake runs only
		// at the final SetActive, once both arrays are filled.
		go.SetActive(false);
		go.AddComponent<GameManager>();
		MenuManager menuManager = go.AddComponent<MenuManager>();
		menuManager.MenusArray = new GameObject[] { Prefab("Menus_/MainMenu"), Prefab("Menus_/MissionsScreen") };
		menuManager.IsLevelInSubWay = new bool[Constants.totalLevels];
		// Only indexes 0 to 2 are true: with 5 levels the array would be true, true, true, false,
		// false.
		for(int i = 0; i < Constants.totalLevels; i++)
			menuManager.IsLevelInSubWay[i] = i < 3;
		go.SetActive(true);
	}

	/// <summary>
	/// A gameplay scene: the player at the origin looking along z; one area with three enemies ahead
	/// (the idle one its backup, a divert on the walking one's way, a shootable explosive among them),
	/// its flashback camera and a tutorial target; along the player's way (+x) a hint with a blinking
	/// arrow, a once-only hint, two navigation nodes and the objective, where a bomb mission's timed
	/// bomb stands; a door behind the player, a wall on its left, a hidden mesh and a moving object.
	/// </summary>
	public static void BuildGameplay() {
		GameObject hud = (GameObject)UnityEngine.Object.Instantiate(Prefab("Menus_/HUD"));
		GameObject player = (GameObject)UnityEngine.Object.Instantiate(Prefab("Player"), new Vector3(0, 1.6f, 0), Quaternion.identity);
		// GetComponentInChildren sees only active objects, so the player prefab needs its
		// GernadeThrow on an active object for this lookup to find it.
		hud.transform.Find("grenadeButton").GetComponent<UIButtonMessage>().target = player.GetComponentInChildren<GernadeThrow>().gameObject;
		new GameObject("MissionManager").AddComponent<MissionManager>();

		GameObject pool = Make("ObjectPool", Vector3.zero);
		ObjectPoolNew objectPool = pool.AddComponent<ObjectPoolNew>();
		objectPool.objectPrefabs = new GameObject[] { Prefab("EnemyBullet") };
		objectPool.amountToBuffer = new int[] { 5 };
		pool.SetActive(true);

		GameObject area = Make("MiniMission", new Vector3(0, 0, 15));
		// Centred at z 15, the 40 x 10 x 50 trigger spans x -20..20, y -5..5 and z -10..40, so the
		// player at the origin starts inside it and the spawn point at z 40 lies on its far edge.
		Box(area, new Vector3(40, 10, 50), true);
		MiniMission miniMission = area.AddComponent<MiniMission>();
		miniMission.totalInvisibleEnemy = 1;
		miniMission.storyTellingCameraController = area.AddComponent<StoryTellingCameraController>();
		// Make sets world positions, so the camera stands at (0, 10, 0), over the player rather
		// than over the area's centre.
		miniMission.storyTellingCameraController.flashBackCamera = Make("FlashBackCamera", new Vector3(0, 10, 0), area.transform);
		GameObject visible = Destination(area, "Destination", new Vector3(-5, 0, 15), EnemyDestination.DestinationType.VISIBLE_DESTINATION);
		Destination(area, "SpawnPoint", new Vector3(0, 0, 40), EnemyDestination.DestinationType.INVISIBLE);
		// Fields set after Creator activated the object still come before its Awake, because the
		// area stays inactive until its own SetActive.
		Creator(area, "WalkingEnemy", new Vector3(-5, 0, 25), MissionControler.EnemyStartingStance.WALK, false).preferedDestination = visible.transform;
		Creator(area, "IdleEnemy", new Vector3(0, 0, 20), MissionControler.EnemyStartingStance.IDLE, false).isBackUpEnemy = true;
		Creator(area, "HighValueTarget", new Vector3(5, 0, 30), MissionControler.EnemyStartingStance.IDLE, true);
		// Waking runs the area's own components first, then its active children in creation order:
		// the destinations, then the enemies.
		area.SetActive(true);

		// The divert lies low at a soldier's feet: soldiers walk into it and shots fly over it.
		GameObject divert = Make("DestinationDivert", new Vector3(-5, 0.25f, 17));
		// The box spans x -6..-4, y 0..0.5 and z 16..18, which crosses the walking enemy's
		// straight path from (-5, 0, 25) to (-5, 0, 15); its Cover lies 3 units aside at x -8.
		Box(divert, new Vector3(2, 0.5f, 2), true);
		divert.AddComponent<DestinationDivert>().destination = Make("Cover", new Vector3(-8, 0, 17));
		divert.SetActive(true);

		GameObject explosive = Make("Detonator", new Vector3(-3, 0, 20));
		explosive.AddComponent<DetonatorController>();
		GameObject barrel = Make("Barrel", new Vector3(-3, 0.5f, 20), explosive.transform);
		barrel.tag = "ShootingTarget";
		Box(barrel, new Vector3(1, 1, 1), false);
		Rigidbody body = barrel.AddComponent<Rigidbody>();
		// Kinematic and without gravity, the barrel stays put; its 1 unit box centred at y 0.5
		// rests on the ground's top at y 0.
		body.isKinematic = true;
		body.useGravity = false;
		barrel.SetActive(true);
		explosive.SetActive(true);

		GameObject target = Make("TutorialTarget", new Vector3(3, 1.6f, 8));
		target.tag = "ShootingTarget";
		Box(target, new Vector3(1, 1, 1), false);
		target.AddComponent<TutorialTargetController>();
		target.SetActive(true);

		GameObject navigation = Make("NavigationController", Vector3.zero);
		navigation.AddComponent<NavigationController>();
		navigation.SetActive(true);

		// The triggers along +x are 4 units wide with 1 unit gaps: hint at 5 (x 3..7), once-only
		// hint at 10, nodes at 15 and 20, objective at 25 (x 23..27).
		GameObject hint = Trigger("NavigationText", new Vector3(5, 1, 0));
		NavigationText navigationText = hint.AddComponent<NavigationText>();
		navigationText.TextToDisplay = "Move ahead";
		navigationText.arrow = Make("HintArrow", new Vector3(5, 3, 0), hint.transform);
		navigationText.arrow.AddComponent<Renderer>();
		navigationText.arrow.AddComponent<Blink>();
		navigationText.arrow.SetActive(true);
		hint.SetActive(true);

		GameObject onceHint = Trigger("NavigationText_New", new Vector3(10, 1, 0));
		onceHint.AddComponent<NavigationText_New>().TextToDisplay = "Keep going";
		onceHint.SetActive(true);

		for(int i = 1; i <= 2; i++) {
			GameObject node = Trigger("NavigationNode" + i, new Vector3(10 + 5 * i, 1, 0));
			NavigationNode navigationNode = node.AddComponent<NavigationNode>();
			navigationNode.node = node.transform;
			navigationNode.isLastNode = i == 2;
			node.SetActive(true);
		}

		GameObject objective = Trigger("Objective", new Vector3(25, 1, 0));
		objective.AddComponent<AudioSource>();
		ObjectiveAcived objectiveAcived = objective.AddComponent<ObjectiveAcived>();
		objectiveAcived.textToDisplayOnStart = "Reach the objective";
		objectiveAcived.textToDisplay = "Objective reached";
		objectiveAcived.nextObjectiveTextToDisplay = string.Empty;
		objectiveAcived.isFinalObjective = true;
		objectiveAcived.objectiveIndicator = Make("ObjectiveIndicator", new Vector3(25, 3, 0), objective.transform);
		objectiveAcived.objectiveIndicator.AddComponent<SimpleRotatorCS>();
		objectiveAcived.objectiveIndicator.SetActive(true);
		objective.SetActive(true);

		// A bomb mission's bomb stands at the objective, which defuses it.
		if(MissionManager.currentMission.missionInfo.missionType == MissionControler.MissionType.DEFUSE) {
			GameObject bomb = Make("Bomb", new Vector3(25, 0, 0));
			DetonatorController timedBomb = bomb.AddComponent<DetonatorController>();
			timedBomb.isMissionTimedBomb = true;
			timedBomb.bomb = objectiveAcived.hurdle = bomb;
			bomb.SetActive(true);
		}

		GameObject door = Trigger("Door", new Vector3(0, 1, -10));
		door.AddComponent<AudioSource>();
		OpenDoorController openDoor = door.AddComponent<OpenDoorController>();
		openDoor.isRotatingDoor = true;
		openDoor.door1 = Make("door1", new Vector3(-1, 1, -10), door.transform);
		openDoor.door2 = Make("door2", new Vector3(1, 1, -10), door.transform);
		openDoor.door1Angle = new Vector3(0, 90, 0);
		openDoor.door2Angle = new Vector3(0, -90, 0);
		openDoor.door1.SetActive(true);
		openDoor.door2.SetActive(true);
		door.SetActive(true);

		GameObject wall = Make("Wall", new Vector3(-15, 1, 0));
		wall.tag = "Wall";
		Box(wall, new Vector3(2, 4, 10), false);
		wall.SetActive(true);

		GameObject hidden = Make("HiddenMesh", new Vector3(-10, 1, 5));
		hidden.AddComponent<Renderer>();
		hidden.AddComponent<OffMeshRendrers>();
		hidden.SetActive(true);

		GameObject moving = Make("MovingObject", new Vector3(-10, 1, 30));
		moving.AddComponent<ObjectMovement>();
		moving.SetActive(true);

		GameObject ground = Make("Ground", new Vector3(0, -0.5f, 0));
		// Centred at y -0.5 with height 1, the ground's top is at y 0; its 200 x 200 size covers x
		// and z from -100 to 100.
		Box(ground, new Vector3(200, 1, 200), false);
		// Built last, so Instantiations wakes after every other object of the scene exists.
		ground.AddComponent<Instantiations>();
		ground.SetActive(true);
	}

	static GameObject Destination(GameObject area, string name, Vector3 position, EnemyDestination.DestinationType type) {
		GameObject go = Make(name, position, area.transform);
		go.AddComponent<EnemyDestination>().destinationType = type;
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Returns the creator so the caller can set more fields; the death text is the name plus "
	/// down", as in "IdleEnemy down".
	/// </summary>
	static EnemySelfCreator Creator(GameObject area, string name, Vector3 position, MissionControler.EnemyStartingStance stance, bool isHighValueTarget) {
		GameObject go = Make(name, position, area.transform);
		EnemySelfCreator creator = go.AddComponent<EnemySelfCreator>();
		creator.enemyStartingStance = stance;
		creator.isHighValueTarget = isHighValueTarget;
		creator.TextToDisplayUponDeath = name + " down";
		go.SetActive(true);
		return creator;
	}

	static GameObject Prefab(string path) {
		return (GameObject)Resources.Load(path);
	}

	/// <summary>Makes an inactive object: the caller sets its components' fields, then activates it.</summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if(parent != null)
			go.transform.parent = parent;
		// Set after parenting, so this is a world position, not one relative to the parent.
		go.transform.position = position;
		return go;
	}

	/// <summary>An inactive object in a 4 unit trigger box.</summary>
	static GameObject Trigger(string name, Vector3 position) {
		GameObject go = Make(name, position);
		Box(go, new Vector3(4, 4, 4), true);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool isTrigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}
}

/// <summary>
/// Turns text commands into taps, key presses, waits and moves on the running game, and describes
/// the game's state; Start must run before any event.
/// </summary>
public static class Host {

	/// <summary>The screens registered in MenuManager, by state.</summary>
	public static Dictionary<string, GameObject> Screens() {
		// Reads MenuManager's private field named dictionary by reflection and takes item 1 of
		// each entry's list as the screen, or null if that item is not a GameObject; the
		// MenuManager singleton must already exist.
		var dictionary = (Dictionary<string, List<object>>)typeof(MenuManager)
			.GetField("dictionary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SingeltonBase<MenuManager>.Instance);
		return dictionary.ToDictionary(e => e.Key, e => e.Value[1] as GameObject);
	}

	public static string Describe() {
		string screens = string.Join(", ", Screens().Select(e => e.Key + "=" + (e.Value ? e.Value.name : "none")));
		return "state " + SingeltonBase<GameManager>.Instance.GetCurrentGameState() + "; screens: " + screens;
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	/// <summary>Runs one host event; returns false for an unknown one.</summary>
	public static bool Event(string line) {
		// Splits at the first space only: "move 1 2 3" gives the verb move and the argument "1 2
		// 3".
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch(parts[0]) {
			case "click":
			case "press":
			case "release":
				GameObject target = Find(arg);
				if(target == null) {
					Console.WriteLine("no active object " + arg);
					return true;
				}
				// click sends OnClick, while press and release send OnPress with true or false;
				// one frame then runs so that the report shows the effect.
				if(parts[0] == "click")
					target.SendMessage("OnClick");
				else
					target.SendMessage("OnPress", parts[0] == "press");
				Engine.Frame();
				return true;
			case "key":
				// The key is queued and counts as held only during the frame that runs next. A
				// name that is not a KeyCode makes Enum.Parse throw, and Event does not catch it.
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Engine.Frame();
				return true;
			case "wait":
				// Runs whole 0.02 s frames, rounded up and at least one: wait 1 runs 50 frames and
				// wait 0.03 runs 2. The invariant culture reads a dot as the decimal point.
				Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				return true;
			case "aim":
				GameObject aimAt = Find(arg);
				if(aimAt != null && Camera.main != null)
					Camera.main.transform.LookAt(aimAt.transform);
				Engine.Frame();
				return true;
			case "move":
				ModeController rig = UnityEngine.Object.FindObjectOfType(typeof(ModeController)) as ModeController;
				if(rig == null) {
					Console.WriteLine("no player");
					return true;
				}
				// Needs three numbers separated by single spaces; for example, move 25 1 0 puts
				// the rig at the objective trigger's centre.
				float[] xyz = arg.Split(' ').Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				rig.transform.position = new Vector3(xyz[0], xyz[1], xyz[2]);
				Engine.Frame();
				return true;
			case "labels":
				// Prints the enabled labels on active objects, each with the path that click
				// accepts; no frame runs.
				foreach(UILabel label in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UILabel>()))
					if(label != null && label.enabled)
						Console.WriteLine(Path(label.transform) + " = " + label.text);
				return true;
			case "state":
				// No action is taken here, because Main reports the state after every event
				// anyway.
				return true;
		}
		return false;
	}

	/// <summary>The object's path from its root, as `click` takes it.</summary>
	static string Path(Transform t) {
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	public static void Start() {
		// The scenes are registered first, since the load looks the scene name up among them.
		Scenes.Register();
		Application.LoadLevel(Constants.SCENE_MENU);
		// Runs two frames (0.04 s at 0.02 s each): the load waits for a frame's end, and the
		// second frame lets the menu scripts Start and Update before the first report.
		Engine.Run(2 * Engine.FrameTime);
	}
}

/// <summary>
/// Runs the host on standard input: one event per line, each followed by a state report, until
/// input ends or the game asks to quit.
/// </summary>
public static class Program {

	public static void Main() {
		Host.Start();
		Report("start");
		string line;
		while((line = Console.ReadLine()) != null) {
			if(line.Trim().Length == 0)
				continue;
			// Cleared before every event, so Engine.Log holds only this event's messages.
			Engine.Log.Clear();
			if(!Host.Event(line))
				Console.WriteLine("unknown event: " + line);
			Report(line);
			// Checked after the report, so the event that quits is still reported.
			if(Engine.QuitRequested)
				break;
		}
	}

	static void Report(string line) {
		Console.WriteLine("> " + line + ": " + Host.Describe());
	}
}
