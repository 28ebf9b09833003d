using UnityEngine;

public class disableTouch : MonoBehaviour {
	private TouchController touchController;
	// Use this for initialization
	void Start () {
		touchController=GameObject.Find("3rdPerson").GetComponent<DemoFppGameCS>().getTouchController();
		if(gameObject.GetComponent<UILabel>())
			gameObject.GetComponent<UILabel>().text=string.Empty;
		
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both press and release turn the touch controls off. Nothing here turns them back on.
	/// </summary>
	void OnPress(bool isPressed){

		touchController.DisableController();
	}
}
