/*
 * Turns a 3D arrow, found by the tag Arrow3D, toward the current checkpoint on each physics step.
 * NavigationNode triggers pass in new checkpoints through setCurrentCheckPoint. At a last node the
 * target becomes a random visible enemy from the first MiniMission that lists any, or null if none
 * does. IntroduceNavigationArrow and BlinkArrow drive iTween poses and a renderer blink through
 * Invoke, which calls methods by name, so renaming those methods breaks the calls.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NavigationController : MonoBehaviour {
	//MissionEditor Settings
	/************ These are inspetor editable variable**********/
	public Transform currentCheckPoint;
	public bool isLastNode;
	public Vector3 anglesAdjustment;
	
	//Internal variable
	private GameObject arrow3d;
	private GameObject Player;
	private float	damping		=	6.0f;
	Vector3 dir = new Vector3(0f,0f,0f);
	private MiniMission[] miniMissions;
	private Renderer arrow3dRendrer;
	private bool ArrowBlinking	=	false;
	void Start () {
		arrow3d				=	GameObject.FindWithTag("Arrow3D");
		Player 				= 	GameObject.FindWithTag("ActivePlayer");
	}
	
	/// <summary>
	/// At a last node the checkpoint argument is ignored and the field stays true, so
	/// NavigationNode stops calling in.
	/// </summary>
	public void setCurrentCheckPoint(Transform checkpoint , bool isLastNode){
		if(isLastNode){
			this.isLastNode	=	isLastNode;
			setNewEnemyCheckPoint();
		}
		else
			this.currentCheckPoint	=	checkpoint;
	}
	
	public void setNewEnemyCheckPoint(){
		if(isLastNode){
			bool isEnemy = false;
			if(miniMissions == null)
				miniMissions =  FindObjectsOfType(typeof(MiniMission)) as MiniMission[];
			for(int i=0;i< miniMissions.Length;i++){
				if(miniMissions[i].enemyVisibleList != null && miniMissions[i].enemyVisibleList.Count >0){
					// Random.Range with ints excludes the upper bound, so a Count of 3 yields
					// index 0, 1 or 2.
					currentCheckPoint	=	miniMissions[i].enemyVisibleList[UnityEngine.Random.Range(0,  miniMissions[i].enemyVisibleList.Count)].transform;
					isEnemy=true;
					break;
				}
			}
		
			if(!isEnemy)
				currentCheckPoint	=	null;
		}
	}
	void FixedUpdate () {
		if(arrow3d && currentCheckPoint){
			Quaternion targetRotation = Quaternion.LookRotation (currentCheckPoint.position - arrow3d.transform.position);
			// Inside FixedUpdate deltaTime is the fixed step, so with a 0.02 s step each call
			// covers 0.12 of the remaining turn.
			arrow3d.transform.rotation 	= 	Quaternion.Slerp (arrow3d.transform.rotation, targetRotation, Time.deltaTime * damping);
			// Pitch is set to zero to keep the arrow level, and the y and z adjustments are added
			// after the slerp.
			arrow3d.transform.localEulerAngles 	=	new Vector3 (0f , arrow3d.transform.localEulerAngles.y+anglesAdjustment.y , arrow3d.transform.localEulerAngles.z+anglesAdjustment.z);
		}
		else if(!arrow3d)
				arrow3d	=	GameObject.FindWithTag("Arrow3D");
		
		// While currentMissionNo is 3 or less, the arrow stays hidden until activeArrow sets
		// ArrowBlinking.
		if(UserPrefs.currentMissionNo <= 3 && arrow3d && !ArrowBlinking)
			arrow3d.SetActive(false);
	}
	
	public void BlinkArrow(){
		if(arrow3d ){
			arrow3dRendrer		=	arrow3d.GetComponentInChildren<Renderer>();
	    	// The child eases to local y -0.14 and scale 1 over 3 s, and WaitForBlinking starts 2
	    	// s in.
	    	iTween.MoveTo (arrow3dRendrer.gameObject, iTween.Hash ("y", -0.14f, "time",3f , "islocal" ,true ));
	    	iTween.ScaleTo(arrow3dRendrer.gameObject,iTween.Hash("x",1f,"y",1f,"time",3f,"islocal",true));
			Invoke("WaitForBlinking",2f);
		}
	}
	
	public void IntroduceNavigationArrow(){
		Invoke("activeArrow",1f);
	}
	
	private void activeArrow(){
	    #region ARROW ACTIVATE
	    if(arrow3d){
			ArrowBlinking	=	true;
	    	arrow3d.SetActive(true);
	    	arrow3dRendrer 		= 	arrow3d.GetComponentInChildren<Renderer> ();
	    	iTween.MoveTo (arrow3dRendrer.gameObject, iTween.Hash ("y", -2.2f, "time", 0.01f , "islocal" ,true ));
	    	iTween.ScaleTo(arrow3dRendrer.gameObject,iTween.Hash("x",1.6f,"y",1.6f,"time",0.01f,"islocal",true));
		}
	    #endregion
	}
	
	
	IEnumerator Blink(float time)
	{
	float endTime = Time.time + time;
		
	// Each pass keeps the renderer hidden for 0.4 s, then shows it with the ARROW_BLINK sound
	// state for 0.4 s, so 2.4 s gives about three blinks.
	while(Time.time < endTime){
		arrow3dRendrer.enabled = false;
		yield return new WaitForSeconds(0.4f);
		arrow3dRendrer.enabled = true;
	   	SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ARROW_BLINK);
	    #region BLINK
		yield return new WaitForSeconds(0.4f);
		#endregion BLINK
	   }
	}
	
	public void WaitForBlinking(){
		if(arrow3d){
			arrow3dRendrer		=	arrow3d.GetComponentInChildren<Renderer>();
			StartCoroutine(Blink(2.4f));
		}
	}
	
}
