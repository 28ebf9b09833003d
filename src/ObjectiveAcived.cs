/*
 * A trigger objective: TriggerStart shows the start text and loops this object's sound, Success
 * completes the objective once, and Failure only stops the sound. Success holds back while a
 * zero-enemy checkpoint still has enemies left. Otherwise it hides the indicator, places a
 * civilian in front of the camera, disables hurdles, advances tutorial states and deploys an
 * object. Timed Invoke calls then report to the MissionManager object and, after timeToActivate
 * seconds, show the next objective and deactivate this one.
 */
using UnityEngine;

public class ObjectiveAcived : TriggerSuccessFailureController {
	public string	textToDisplay;
	public string	nextObjectiveTextToDisplay;
	public string	textToDisplayOnStart;
	public bool		isFinalObjective;
	public bool		isLevelEndObjective;
	public GameObject	nextObjective;
	private TypeWriterScript labelWriter;
	/// <summary>
	/// Set once Success has gone through, so any later Success does nothing.
	/// </summary>
	private bool isObjectiveAcived =	false;
	public bool	isZeroEnemyCheckPoint;
	public GameObject	objectiveIndicator;
	public GameObject	civlian;
	public GameObject	hurdle;
	public GameObject[]	hurdles;
	public int	NoOfHurdles;
	public enum NextObjective{NONE,LOOK_DOWNSTAIRS,MOVE_TOWARDS_TRAIN,MOVE_DOWNSTAIRS,LOOK_ENEMY};
	public NextObjective	nextObjec;
	public bool	civlianActiveState;
	public GameObject	objectToDeploay;
	public bool		isTutorialPoint;
	public float	timeToActivate	=	4;
	public bool		isToSetPositionOfDeploy	=	true;
	// Use this for initialization
	void Start () {
		// Start needs an object tagged InstructionLabel that carries a TypeWriterScript, and the
		// text calls below depend on it.
		labelWriter	=	GameObject.FindGameObjectWithTag("InstructionLabel").GetComponent<TypeWriterScript>();
	}

	public override  void Failure ()
	{
		if(UserPrefs.isSoundEnabled && this.GetComponent<AudioSource>() && this.GetComponent<AudioSource>().isPlaying ){
			this.GetComponent<AudioSource>().Stop();
		}	
	}
	
	public override  void Success ()
	{
		if(!isObjectiveAcived){
			// Returning before isObjectiveAcived is set lets a later Success try again once the
			// kills are done.
			if(isZeroEnemyCheckPoint && !isEnemiesCleard()){
				labelWriter.enabled = true;
				labelWriter.displayInstruction("Finish your job to complete this mission");
				return;
			}
			isObjectiveAcived =	true;
			labelWriter.enabled = true;
			// Only missions above 3 show the objective-complete panel.
			if(UserPrefs.currentMissionNo>3){
				labelWriter.HideText(0f);
				SingeltonBase<MenuManager>.Instance.showObjectiveComplete(textToDisplay,true);
			}
			// checkForLevelCompleteion and LevelEndDialog run through Invoke by name after 1 s and
			// 1.5 s.
			if(isFinalObjective)
				Invoke("checkForLevelCompleteion",1f);
			if(isLevelEndObjective)
				Invoke("LevelEndDialog",1.5f);
			// objectiveIndicator is used without a null check, so it must be assigned.
			objectiveIndicator.SetActive(false);
			Invoke("displayNextObjective",timeToActivate);
			if(civlian){
				civlian.SetActive(civlianActiveState);
				// The viewport point (0.5, 0.5, 5) lies 5 units ahead of the screen centre. The
				// civilian takes its x and z, keeps its own height, and then faces the active
				// player.
				Vector3 pointAhead = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 5));
				civlian.transform.position	=	new Vector3(pointAhead.x , civlian.transform.position.y , pointAhead.z);
				ModeController modeController	=	FindObjectOfType(typeof(ModeController)) as ModeController;
				civlian.transform.LookAt(modeController.getActivePlayer().transform);
				SingeltonBase<MenuManager>.Instance.releasePlayerTouches();
			}
			if(hurdle)
				hurdle.SetActive(false);
			
			// Only the first NoOfHurdles entries are visited, so NoOfHurdles must not exceed the
			// length of hurdles.
			for(int i=0;i<NoOfHurdles;i++){
				if(hurdles[i])
					hurdles[i].SetActive(false);
			}
			
			// MOVE_SUCCESSFUL is set only at a tutorial point while the tutorial is still at
			// MOVE_DOWNSTAIRS.
			if(!UserPrefs.isTutorialCompleted && TutorialControl.Instance.currentState == TutorialControl.TutorialState.MOVE_DOWNSTAIRS && isTutorialPoint){
				TutorialControl.Instance.SetState(TutorialControl.TutorialState.MOVE_SUCCESSFUL);
			}
			
			// Each case sets TutorialControl.lookAtNo to 1, 2 or 3 before entering
			// CAMERA_THIRD_TUTORIAL, while NONE and MOVE_DOWNSTAIRS change nothing here.
			if(nextObjec == NextObjective.LOOK_DOWNSTAIRS){
				TutorialControl.lookAtNo	=	1;
				TutorialControl.Instance.SetState(TutorialControl.TutorialState.REMOVE_WALK_SPRITE);
				TutorialControl.Instance.SetState(TutorialControl.TutorialState.CAMERA_THIRD_TUTORIAL);
			}else if(nextObjec == NextObjective.MOVE_TOWARDS_TRAIN){
				TutorialControl.lookAtNo	=	2;
				TutorialControl.Instance.SetState(TutorialControl.TutorialState.CAMERA_THIRD_TUTORIAL);
			}else if(nextObjec == NextObjective.LOOK_ENEMY){
				TutorialControl.lookAtNo	=	3;
				TutorialControl.Instance.SetState(TutorialControl.TutorialState.CAMERA_THIRD_TUTORIAL);
			}
			if(objectToDeploay){
				objectToDeploay.SetActive(true);
				// When isToSetPositionOfDeploy is false, the deployed object keeps its scene
				// position.
				if(isToSetPositionOfDeploy)
					objectToDeploay.transform.position	=	SingeltonBase<WeaponController>.Instance.objectDeployPoint.transform.position;
			}
			
			if(UserPrefs.isSoundEnabled && this.GetComponent<AudioSource>() && this.GetComponent<AudioSource>().isPlaying){
				this.GetComponent<AudioSource>().Stop();	
			}
		}
	}
	public override  void TriggerStart ()
	{
		labelWriter.displayInstruction(textToDisplayOnStart);
		// The sound starts only if it is not already playing and then loops, so it plays until
		// Success or Failure stops it.
		if(UserPrefs.isSoundEnabled && this.GetComponent<AudioSource>() && !this.GetComponent<AudioSource>().isPlaying){
			this.GetComponent<AudioSource>().Play();
			this.GetComponent<AudioSource>().loop	=	true;
		}
	}
	void checkForLevelCompleteion(){
		GameObject.Find("MissionManager").GetComponent<MissionManager>().ObjectiveAcived();
	}
	void LevelEndDialog(){
		if(isLevelEndObjective)
			GameObject.Find("MissionManager").GetComponent<MissionManager>().waitBeforeCompleteMission();
	}
	
	bool isEnemiesCleard(){
		// For example, 10 to kill with 10 killed gives 0, which counts as cleared.
		if(MissionManager.currentMission.TotalEnemiesToKill - MissionManager.currentMission.enemyKilled  <=0)
			return true;
		return false;
	}
	
	void displayNextObjective(){
		if(nextObjective)
			nextObjective.SetActive(true);
		// An empty next text skips the instruction and its hide after 4 s.
		if(!nextObjectiveTextToDisplay.Equals(string.Empty)){
			labelWriter.displayInstruction(nextObjectiveTextToDisplay);
			labelWriter.HideText(4f);
			if(labelWriter)
				labelWriter.enabled = true;
		}
		if(nextObjective)
			SingeltonBase<MenuManager>.Instance.showObjectiveComplete(nextObjectiveTextToDisplay,false);
		// Deactivating its own object ends this objective.
		this.gameObject.SetActive(false);
	}
}
