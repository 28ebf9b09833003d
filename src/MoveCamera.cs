/*
 * Eases a bone's local z toward -1.5 while touching a Wall-tagged trigger, and back toward -4.6
 * after leaving it, at 30 units per second.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {

	public GameObject bodyBone;
	float minimumDistance = -1.5f ;
	float maxDistance = -4.6f ;
	private float value ;
	bool lerpCameraToMinimum = false,lerpCameraToMaximum=false;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag("Wall") && !lerpCameraToMinimum) {

			Debug.Log("OnTriggerEnter....................."+other.gameObject.tag);
			lerpCameraToMinimum = true ;
			lerpCameraToMaximum = false;
			// Entering restarts from the far end, -4.6. Covering the 3.1 units to -1.5 takes about
			// 0.1 s.
			value = maxDistance ;
		}
	}



	void OnTriggerStay(Collider other) {
		// Each frame of contact re-asserts the inward pull, overriding an outward move another
		// wall's exit may have started.
		if (other.gameObject.CompareTag("Wall")) {
			lerpCameraToMinimum = true ;
			lerpCameraToMaximum = false;
		}
	}

	void OnTriggerExit(Collider other) {

		if (other.gameObject.CompareTag("Wall") && !lerpCameraToMaximum) {
			Debug.Log("OnTriggerExit ------------------ "+other.gameObject.tag);
			lerpCameraToMinimum = false ;
			lerpCameraToMaximum = true;

			// Exiting restarts from the near end, -1.5.
			value = minimumDistance ;

		}
	}

	void Update(){
		if(lerpCameraToMinimum ){
			value = value + 30 * Time.deltaTime;
			// Clamps so the bone stops exactly at the end of the range rather than overshooting.
			if(value>minimumDistance){
				value = minimumDistance;
			}
			bodyBone.transform.localPosition = new Vector3(bodyBone.transform.localPosition.x,bodyBone.transform.localPosition.y, value );
		}else if(lerpCameraToMaximum ){
			value = value - 30 * Time.deltaTime;
			if(value<maxDistance){
				value = maxDistance ;
			}
			bodyBone.transform.localPosition = new Vector3(bodyBone.transform.localPosition.x,bodyBone.transform.localPosition.y, value );
		}
	}

}
