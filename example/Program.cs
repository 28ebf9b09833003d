// The host's part: Unity itself loads the scenes and sends the taps; scene files are not written,
// so each scene's objects are built here, and host events come from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	public static void Register() {
		Engine.AddScene(Constants.SCENE_MENU, BuildMenus);
		Engine.AddScene("SubWay", BuildGameplay);
		Engine.AddScene("cop_simulator_01", BuildGameplay);
	}

	/// <summary>The menus scene: one object with GameManager and MenuManager.</summary>
	public static void BuildMenus() {
		GameObject go = new GameObject("GameManager");
		go.SetActive(false);
		go.AddComponent<GameManager>();
		MenuManager menuManager = go.AddComponent<MenuManager>();
		menuManager.MenusArray = new GameObject[] { Prefab("Menus_/MainMenu"), Prefab("Menus_/MissionsScreen") };
		menuManager.IsLevelInSubWay = new bool[Constants.totalLevels];
		for(int i = 0; i < Constants.totalLevels; i++)
			menuManager.IsLevelInSubWay[i] = i < 3;
		go.SetActive(true);
	}

	/// <summary>
	/// A gameplay scene: the player at the origin looking along z, one area with three enemies ahead,
	/// navigation, an objective and an arrow hint around the player's start, a door behind it.
	/// </summary>
	public static void BuildGameplay() {
		UnityEngine.Object.Instantiate(Prefab("Menus_/HUD"));
		UnityEngine.Object.Instantiate(Prefab("Player"), new Vector3(0, 1.6f, 0), Quaternion.identity);
		new GameObject("MissionManager").AddComponent<MissionManager>();

		GameObject pool = Make("ObjectPool", Vector3.zero);
		ObjectPoolNew objectPool = pool.AddComponent<ObjectPoolNew>();
		objectPool.objectPrefabs = new GameObject[] { Prefab("EnemyBullet") };
		objectPool.amountToBuffer = new int[] { 5 };
		pool.SetActive(true);

		GameObject area = Make("MiniMission", new Vector3(0, 0, 15));
		Box(area, new Vector3(40, 10, 50), true);
		area.AddComponent<MiniMission>().totalInvisibleEnemy = 1;
		GameObject visible = Destination(area, "Destination", new Vector3(-5, 0, 15), EnemyDestination.DestinationType.VISIBLE_DESTINATION);
		Destination(area, "SpawnPoint", new Vector3(0, 0, 40), EnemyDestination.DestinationType.INVISIBLE);
		Creator(area, "WalkingEnemy", new Vector3(-5, 0, 25), MissionControler.EnemyStartingStance.WALK, false).preferedDestination = visible.transform;
		Creator(area, "IdleEnemy", new Vector3(0, 0, 20), MissionControler.EnemyStartingStance.IDLE, false);
		Creator(area, "HighValueTarget", new Vector3(5, 0, 30), MissionControler.EnemyStartingStance.IDLE, true);
		area.SetActive(true);

		GameObject navigation = Make("NavigationController", Vector3.zero);
		navigation.AddComponent<NavigationController>();
		navigation.SetActive(true);
		for(int i = 1; i <= 2; i++) {
			GameObject node = Make("NavigationNode" + i, new Vector3(0, 1, 0));
			Box(node, new Vector3(4, 4, 4), true);
			NavigationNode navigationNode = node.AddComponent<NavigationNode>();
			navigationNode.node = node.transform;
			navigationNode.isLastNode = i == 2;
			node.SetActive(true);
		}

		GameObject hint = Make("NavigationText", new Vector3(0, 1, 0));
		Box(hint, new Vector3(4, 4, 4), true);
		hint.AddComponent<NavigationText>().TextToDisplay = "Move ahead";
		hint.SetActive(true);

		GameObject objective = Make("Objective", new Vector3(0, 1, 0));
		Box(objective, new Vector3(4, 4, 4), true);
		objective.AddComponent<AudioSource>();
		ObjectiveAcived objectiveAcived = objective.AddComponent<ObjectiveAcived>();
		objectiveAcived.textToDisplayOnStart = "Reach the objective";
		objectiveAcived.textToDisplay = "Objective reached";
		objectiveAcived.nextObjectiveTextToDisplay = string.Empty;
		objectiveAcived.isFinalObjective = true;
		objectiveAcived.objectiveIndicator = Make("ObjectiveIndicator", new Vector3(0, 3, 0), objective.transform);
		objectiveAcived.objectiveIndicator.SetActive(true);
		objective.SetActive(true);

		GameObject door = Make("Door", new Vector3(0, 1, -10));
		Box(door, new Vector3(4, 4, 4), true);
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

		GameObject ground = Make("Ground", new Vector3(0, -0.5f, 0));
		Box(ground, new Vector3(200, 1, 200), false);
		ground.AddComponent<Instantiations>();
		ground.SetActive(true);
	}

	static GameObject Destination(GameObject area, string name, Vector3 position, EnemyDestination.DestinationType type) {
		GameObject go = Make(name, position, area.transform);
		go.AddComponent<EnemyDestination>().destinationType = type;
		go.SetActive(true);
		return go;
	}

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
		go.transform.position = position;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool isTrigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}
}

public static class Host {

	/// <summary>The screens registered in MenuManager, by state.</summary>
	public static Dictionary<string, GameObject> Screens() {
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
				if(parts[0] == "click")
					target.SendMessage("OnClick");
				else
					target.SendMessage("OnPress", parts[0] == "press");
				Engine.Frame();
				return true;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Engine.Frame();
				return true;
			case "wait":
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
				float[] xyz = arg.Split(' ').Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				rig.transform.position = new Vector3(xyz[0], xyz[1], xyz[2]);
				Engine.Frame();
				return true;
			case "labels":
				foreach(UILabel label in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UILabel>()))
					if(label != null && label.enabled)
						Console.WriteLine(Path(label.transform) + " = " + label.text);
				return true;
			case "state":
				return true;
		}
		return false;
	}

	/// <summary>The object's path from its root, as `click` takes it.</summary>
	static string Path(Transform t) {
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	public static void Start() {
		Scenes.Register();
		Application.LoadLevel(Constants.SCENE_MENU);
		Engine.Run(2 * Engine.FrameTime);
	}
}

public static class Program {

	public static void Main() {
		Host.Start();
		Report("start");
		string line;
		while((line = Console.ReadLine()) != null) {
			if(line.Trim().Length == 0)
				continue;
			Engine.Log.Clear();
			if(!Host.Event(line))
				Console.WriteLine("unknown event: " + line);
			Report(line);
			if(Engine.QuitRequested)
				break;
		}
	}

	static void Report(string line) {
		Console.WriteLine("> " + line + ": " + Host.Describe());
	}
}
