using UnityEngine;
using AnimationController;

/// <summary>
/// A bomb. A mission's timed bomb fails the mission when its countdown ends unless the bomb object
/// was deactivated first; a shot explosive kills the enemies within its blast radius.
/// </summary>
public class DetonatorController : MonoBehaviour {
	public bool isMissionTimedBomb;
	public GameObject bomb;
	public float timeToExplode = 60f;
	public float blastRadius = 10f;

	public void InitMissionTimedBomb() {
		Invoke("timedBombExplode", timeToExplode);
	}

	void timedBombExplode() {
		if(bomb.activeSelf) {
			MissionManager.missionFailedReason = Constants.MISSION_FAIL_BOMB_EXPLODED;
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELFAIL);
		}
	}

	public void WaitBeforExplode() {
		Invoke("explode", 0.5f);
	}

	void explode() {
		foreach(SoldierController soldier in FindObjectsOfType(typeof(SoldierController)) as SoldierController[]) {
			if(Vector3.Distance(soldier.transform.position, transform.position) <= blastRadius)
				soldier.animate(CharacterAnimationEnum.DIE);
		}
		gameObject.SetActive(false);
	}
}
