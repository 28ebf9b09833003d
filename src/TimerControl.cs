using UnityEngine;

/// <summary>
/// The HUD's mission clock: counts the current mission's totalTime down on its UILabel while time
/// is not frozen and the game is in GAMEPLAY; at zero the mission completes if it succeeds upon time
/// end, else fails.
/// </summary>
public class TimerControl : MonoBehaviour {
	public static bool isTimeFroozen = false;
	private float timeLeft;
	private bool isTimeOver = false;

	void Start () {
		timeLeft = MissionManager.currentMission.missionInfo.totalTime;
		showTime();
	}

	void Update () {
		if(isTimeFroozen || isTimeOver || SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
			return;
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0) {
			timeLeft = 0;
			isTimeOver = true;
			if(MissionManager.currentMission.missionInfo.successUponTimeEnd) {
				GameObject.Find("MissionManager").GetComponent<MissionManager>().waitBeforeCompleteMission();
			} else {
				MissionManager.missionFailedReason = Constants.MISSION_FAIL_TIMEUP;
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELFAIL);
			}
		}
		showTime();
	}

	void showTime() {
		GetComponent<UILabel>().text = (int)timeLeft / 60 + ":" + ((int)timeLeft % 60).ToString("00");
	}
}
