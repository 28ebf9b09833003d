using UnityEngine;
using System.Collections;

/// <summary>
/// Blinks its object's renderers: three cycles of 0.4 seconds off, 0.4 on.
/// </summary>
public class Blink : MonoBehaviour {

	public void startBlink() {
		StartCoroutine(blink());
	}

	IEnumerator blink() {
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for(int i = 0; i < 6; i++) {
			foreach(Renderer renderer in renderers)
				renderer.enabled = i % 2 == 1;
			yield return new WaitForSeconds(0.4f);
		}
	}
}
