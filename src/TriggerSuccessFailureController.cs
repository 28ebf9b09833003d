using UnityEngine;

/// <summary>
/// A trigger the active player acts on: entering it starts it and shows the HUD's action button,
/// whose tap calls Success; leaving it calls Failure.
/// </summary>
public abstract class TriggerSuccessFailureController : MonoBehaviour {
	public abstract void TriggerStart();
	public abstract void Success();
	public abstract void Failure();

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("ActivePlayer")) {
			TriggerStart();
			SingeltonBase<MenuManager>.Instance.activeActionButton(this);
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.gameObject.CompareTag("ActivePlayer"))
			Failure();
	}
}
