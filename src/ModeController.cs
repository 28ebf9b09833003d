 /*
  * Sets up the player rig for a level and answers other scripts' queries about it. Awake resets
  * shared static mission flags and aligns the first- and third-person shooters so they share a
  * pose. It also picks which target object getActivePlayer returns. isThirdActivated links
  * getMainPlayer and SwapControls.
  */
 using UnityEngine;

public class ModeController : MonoBehaviour {

	public static int HIGH_VALUE_TARGET_COUNT = 0;
	public GameObject ThirdShooter;
	public GameObject FirstShooter ,enemyBullet;
	public GameObject FirstPersonTarget;
	public GameObject ThirdPersonTarget;
	public GameObject FirstPersonAimSprite;
	bool isThirdActivated = false;
	public static bool isStoryModeActive=false,levelCompleteMenu=true;
	public GUIText missionText;

	public GameObject MiniMapCamera;
	private GameObject player;

	public GameObject playerTarget1;

	void Awake(){
		MissionManager.LastBullet = false;
		// Static fields outlive a scene reload, so each level start clears them here.
		HIGH_VALUE_TARGET_COUNT = 0;
		isStoryModeActive = false;
		CivilianHandler.isCivilianKillingBegin = false;
		// Any mission past 3 counts as having finished the tutorial.
		if(UserPrefs.currentMissionNo>3){
			UserPrefs.isTutorialCompleted=true;
		}
		if(UserPrefs.isTutorialCompleted){
			if(isThirdActivated){
				FirstShooter.transform.position = ThirdShooter.transform.position - new Vector3(0,-1.25f,0) ;
				FirstShooter.transform.rotation = ThirdShooter.transform.rotation ;
				player = ThirdPersonTarget;

			}else{
				ThirdShooter.transform.position = FirstShooter.transform.position + new Vector3(0,-1.25f,0) ;
				ThirdShooter.transform.rotation = FirstShooter.transform.rotation ;
				player = FirstPersonTarget;
			}
		}else{
			// During the tutorial the first-person target is always used and neither shooter is
			// moved.
			player = FirstPersonTarget;

		}
	}

	void Start(){

	}

	public GameObject getActivePlayer(){
		return player;
	}

	public GameObject getActiveTargetPlayer1(){
		return playerTarget1;
	}

	public void MovePlayer(){
		// After a 3 s delay, slides FirstShooter to local x -83 over 4 s. iTween then calls Rotate
		// on this object.
		iTween.MoveTo(FirstShooter,iTween.Hash("x", -83, "delay", 3 ,"time", 4f,"isLocal", true,"easetype", iTween.EaseType.linear,"oncomplete","Rotate", "oncompletetarget", gameObject ));

	}

	void Rotate(){
		DemoFppCharaCS fps = FindObjectOfType(typeof(DemoFppCharaCS)) as DemoFppCharaCS;
		fps.aimHorz = 8f;
	}

	public GameObject getMainPlayer(){
		if(isThirdActivated){
			return ThirdShooter;
		}else{
			return FirstShooter;
		}
	}

	public void setMissionTotalKills(int count){
		if(missionText!=null)
			missionText.text = "Enemies :" + count;
	}

	public GameObject getEnemyBullet(){
		// The pool lookup is keyed by the prefab's name, not the prefab reference.
		return ObjectPoolNew.instance.GetObjectForType(enemyBullet.name,false,new Vector3(0,0,0));
	}

	/// <summary>
	/// Toggles the flag and the shooter objects together so getMainPlayer returns whichever shooter
	/// is active.
	/// </summary>
	void SwapControls(){
		if(isThirdActivated){
			isThirdActivated = false;
			ThirdShooter.SetActive(false);
			FirstShooter.SetActive(true);
		}else{
			isThirdActivated = true;
			FirstShooter.SetActive(false);
			ThirdShooter.SetActive(true);
		}

	}

	void OnGUI()
	{
	}
}
