using UnityEngine;
using System.Collections;

/// <summary>
/// Types an instruction into the label beside it, a character at a time.
/// </summary>
public class TypeWriterScript : MonoBehaviour {

	public float letterPause = 0.03f;

	// The text being typed; a newer instruction or HideText stops the older typing.
	string instruction = string.Empty;

	public void displayInstruction(string text) {
		instruction = text;
		StartCoroutine(TypeText(text));
	}

	public void HideText(float seconds) {
		StartCoroutine(Hide(seconds));
	}

	IEnumerator TypeText(string text) {
		UILabel label = GetComponent<UILabel>();
		for(int i = 1; i <= text.Length && instruction == text; i++) {
			label.text = text.Substring(0, i);
			yield return new WaitForSeconds(letterPause);
		}
	}

	IEnumerator Hide(float seconds) {
		yield return new WaitForSeconds(seconds);
		instruction = string.Empty;
		GetComponent<UILabel>().text = string.Empty;
	}
}
