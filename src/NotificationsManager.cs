using UnityEngine;

public class NotificationsManager :MonoBehaviour {
	
	void OnApplicationPause (bool pauseStatus) {

	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	
	// Update is called once per frame
	void FixedUpdate () {
	
	}
}
