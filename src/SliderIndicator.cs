using UnityEngine;

/// <summary>
/// The missions carousel's page dots, one sprite per mission under this object; the current
/// mission's dot is lit, the others dimmed.
/// </summary>
public class SliderIndicator : SingeltonBase<SliderIndicator> {

	public float dimAlpha = 0.3f;

	/// <summary>
	/// The dots belong to the missions screen and go with it, so a new screen's dots are not
	/// kept over loads nor destroyed as a second instance.
	/// </summary>
	public override void Awake() {
	}

	void Start() {
		UISprite[] dots = GetComponentsInChildren<UISprite>();
		for(int i = 0; i < dots.Length; i++) {
			dots[i].alpha = (i + 1 == UserPrefs.currentMissionNo) ? 1f : dimAlpha;
		}
	}

	public void Set(int oldMission, int newMission) {
		UISprite[] dots = GetComponentsInChildren<UISprite>();
		dots[oldMission - 1].alpha = dimAlpha;
		dots[newMission - 1].alpha = 1f;
	}
}
