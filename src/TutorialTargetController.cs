using UnityEngine;

/// <summary>
/// A tutorial target; it records that it was hit.
/// </summary>
public class TutorialTargetController : MonoBehaviour {
	public bool isHit;

	public void gotHit(bool isHit) {
		this.isHit = isHit;
	}
}
