using UnityEngine;

/// <summary>
/// The muzzle flash light: on for a moment at each shot.
/// </summary>
public class FireLightControl : MonoBehaviour {

	public void switchLightOn() {
		GetComponent<Light>().enabled = true;
		Invoke("switchLightOff", 0.05f);
	}

	void switchLightOff() {
		GetComponent<Light>().enabled = false;
	}
}
