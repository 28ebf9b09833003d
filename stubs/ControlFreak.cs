// Stand-in for Control Freak, the touch-controls plug-in: the touch controller and the demo first-person scripts the game builds on.
using UnityEngine;

// The on-screen sticks and buttons; disabled, it takes no touches.
public class TouchController : MonoBehaviour {
	public void DisableController() {
		enabled = false;
	}

	public void EnableController() {
		enabled = true;
	}
}

public class DemoFppGameCS : MonoBehaviour {
	public TouchController touchController;

	// The controller it was given, else the one in the scene.
	public TouchController getTouchController() {
		if (touchController == null)
			touchController = FindObjectOfType(typeof(TouchController)) as TouchController;
		return touchController;
	}
}

public class DemoFppCharaCS : MonoBehaviour {
	public float aimHorz;
}

public class BulletCS : MonoBehaviour {
}
