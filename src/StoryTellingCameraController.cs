using UnityEngine;

/// <summary>
/// Shows an area's flash-back: its camera object and the HUD's flash-back timer, for a few
/// seconds.
/// </summary>
public class StoryTellingCameraController : MonoBehaviour {
	public GameObject flashBackCamera;
	public float flashBackTime = 5f;

	public void ShowFlashBack() {
		flashBackCamera.SetActive(true);
		SingeltonBase<MenuManager>.Instance.showHideFlashBackTimer(true);
		Invoke("hideFlashBack", flashBackTime);
	}

	void hideFlashBack() {
		flashBackCamera.SetActive(false);
		SingeltonBase<MenuManager>.Instance.showHideFlashBackTimer(false);
	}
}
