/*
 * Slides its object along local x at 2 units per second and destroys it after 5 seconds.
 */
using UnityEngine;

public class ObjectMovement : MonoBehaviour {
	float speed	=	2;
	void Start () {
		Destroy(this.gameObject, 5);
	}
	
	void FixedUpdate () {
		transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
	}
}
