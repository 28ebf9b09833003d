using UnityEngine;

/// <summary>
/// Game analytics: design events are written to the log.
/// </summary>
public class GAManager : SingeltonBase<GAManager> {

	public void LogDesignEvent(string eventName) {
		Debug.Log("GA design event: " + eventName);
	}
}
