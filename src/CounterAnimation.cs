using UnityEngine;
using System.Collections;

/// <summary>
/// Counts its label up from 0 to a value. It runs on real time, since the result screen that
/// uses it freezes the game.
/// </summary>
public class CounterAnimation : MonoBehaviour {

	public float duration = 1f;

	public void StartCounter(float value) {
		StartCoroutine(Count(value));
	}

	IEnumerator Count(float value) {
		UILabel label = GetComponent<UILabel>();
		float startTime = Time.realtimeSinceStartup;

		while(Time.realtimeSinceStartup - startTime < duration) {
			label.text = Mathf.RoundToInt(value * (Time.realtimeSinceStartup - startTime) / duration).ToString();
			yield return null;
		}
		label.text = Mathf.RoundToInt(value).ToString();
	}
}
