// Stand-in for NGUI, the user-interface plug-in: labels, sprites, textures, localization, draggable panels, button messages.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public float alpha = 1f;
}

public class UITexture : MonoBehaviour {
}

// Fills the UILabel on its object from the localization file when it starts.
public class UILocalize : MonoBehaviour {
	public string key;
	static Dictionary<string, string> values;

	void Start() {
		UILabel label = GetComponent<UILabel>();
		if (label == null || string.IsNullOrEmpty(key))
			return;
		string value;
		label.text = Values().TryGetValue(key, out value) ? value : key;
	}

	// The `key = value` lines of Resources/English.txt beside the build, read once.
	static Dictionary<string, string> Values() {
		if (values == null) {
			values = new Dictionary<string, string>();
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "English.txt");
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.IndexOf('=');
					if (i > 0)
						values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
				}
		}
		return values;
	}
}

public class UIDraggablePanel : MonoBehaviour {
	public void MoveRelative(Vector3 relative) {
		transform.localPosition += relative;
	}
}

// A tap sends functionName to the target (its own object when none is set).
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}
