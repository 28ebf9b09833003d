/*
 * A trigger that, on Success, swings door1 and door2 to set angles over timeToOpen seconds and
 * plays this object's sound for that time. Failure and TriggerStart do nothing.
 */
using UnityEngine;

public class OpenDoorController : TriggerSuccessFailureController {
	public bool	isRotatingDoor;
	public GameObject	door1;
	public GameObject	door2;
	public Vector3		door1Angle;
	public Vector3		door2Angle;
	public float		timeToOpen	=	2;
	// Use this for initialization
	void Start () {
	}
	
	public override void Failure () {
	}
	
	public override void Success () {
		if(isRotatingDoor){
			if(door1)
				iTween.RotateTo(door1,iTween.Hash("x", door1Angle.x , "y",door1Angle.y , "z",door1Angle.z , "time",timeToOpen , "islocal" ,true));
			if(door2)
				iTween.RotateTo(door2,iTween.Hash("x", door2Angle.x , "y",door2Angle.y , "z",door2Angle.z , "time" ,timeToOpen));
			if(UserPrefs.isSoundEnabled && this.GetComponent<AudioSource>()){
				this.GetComponent<AudioSource>().Play();
				// stopSound runs by name once the opening time is over, so the sound ends with the
				// motion.
				Invoke("stopSound",timeToOpen);
			}
		}
		
	}
	void stopSound(){
		if(UserPrefs.isSoundEnabled && this.GetComponent<AudioSource>() && this.GetComponent<AudioSource>().isPlaying ){
			this.GetComponent<AudioSource>().Stop();
		}	
	}
	public override void TriggerStart ()
	{
	}
}
