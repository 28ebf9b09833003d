/*
 * Suspends the shared touch controller while this widget is pressed and restores it on release;
 * also blanks an attached UILabel at start.
 */
using UnityEngine;

public class DisableTouch2 : MonoBehaviour {
	private TouchController touchController;
	void Start () {
		touchController=GameObject.Find("3rdPerson").GetComponent<DemoFppGameCS>().getTouchController();
		if(gameObject.GetComponent<UILabel>())
			gameObject.GetComponent<UILabel>().text=string.Empty;
	}
	
	void OnPress(bool isPressed){
		if(isPressed)
			touchController.DisableController();
		else
			touchController.EnableController();	
	}
}
