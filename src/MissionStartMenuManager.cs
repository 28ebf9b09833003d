/*
 * Shows the mission briefing before play starts. It types out the mission description, turns off
 * DemoFppGameCS, and reveals the tap prompt after one second. The first tap after that starts
 * gameplay, turns on the player controls and runs the start-up for that mission number. This
 * covers tutorial states for missions 1 to 3, a radar dialog for mission 4, and waypoint blinking
 * for later missions. It also unfreezes the timer and arms any timed bombs.
 */
using UnityEngine;

using Brilaro.XMLConfigModels;

public class MissionStartMenuManager : IMenuManager
{
	public UILabel label;

	private DemoFppGameCS demoFppGameCS;
	/// <summary>
	/// Becomes true only through enableButton. If tapToContnue is not assigned, enableButton is
	/// never scheduled and taps are ignored.
	/// </summary>
	private bool isButtonEnabled = false;
	public GameObject tapToContnue;
	public TypeWriterScript labelWriter;

	void Start ()
	{
		if (label) {
			label.text = MissionManager.currentMission.missionInfo.missionDescription;
			labelWriter.enabled = true;
			labelWriter.displayInstruction (MissionManager.currentMission.missionInfo.missionDescription);
		}

		demoFppGameCS = FindObjectOfType (typeof(DemoFppGameCS)) as DemoFppGameCS;
		if (demoFppGameCS) {
			demoFppGameCS.enabled = false;
		}

		if (tapToContnue) {
			tapToContnue.SetActive (false);
			// The one-second delay stops a tap that arrives too early from skipping the briefing.
			Invoke ("enableButton", 1.0f);
		}

		sendReferenceToMenuManager ();
	}

	private void sendReferenceToMenuManager (){
		SingeltonBase<MenuManager>.Instance.register (MenuManagerEnums.MenuManager.MissionStartMenuManager, this.gameObject);
	}

	private void enableButton ()
	{
		isButtonEnabled = true;
		tapToContnue.SetActive (true);

	}

	public override void onClickFunction (ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName) 
		{
		case ButtonNames.ButtonName.TAP:
			if(isButtonEnabled == true)
			{
	        	GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
				
				SingeltonBase<MenuManager>.Instance.enablePlayerControles();
				
				if(UserPrefs.currentMissionNo == 1)
				{
					TutorialControl.Instance.SetState(TutorialControl.TutorialState.WELCOME);
				}
				else if(UserPrefs.currentMissionNo == 2)
				{
					TutorialControl.Instance.SetState(TutorialControl.TutorialState.TUTORIAL_LEVEL_2_WELCOME);
				}
				else if(UserPrefs.currentMissionNo == 3)
				{
					TutorialControl.Instance.SetState(TutorialControl.TutorialState.TUTORIAL_LEVEL_3_WELCOME);
				}
				else if(UserPrefs.currentMissionNo == 4)
				{
					// Mission 4 loads its radar tutorial dialog from Resources instead of going
					// through TutorialControl.
					Instantiate(Resources.Load("Menus_/RadarTutorialDialog"));
				}
				
				if(UserPrefs.currentMissionNo > 3)
				{
					NavigationController navigation = FindObjectOfType (typeof(NavigationController)) as NavigationController;
					
					if (navigation){
						navigation.WaitForBlinking ();
					}
				}
				// The mission timer stays frozen during the briefing and only starts running from
				// this tap.
				TimerControl.isTimeFroozen = false;

				DetonatorController[] detonators = FindObjectsOfType(typeof(DetonatorController)) as DetonatorController[];
				for(int i=0; i<detonators.Length; i++)
				{		
					if(detonators[i].isMissionTimedBomb)
					{
						// Only bombs marked as mission timed bombs start their countdown here;
						// other detonators are left untouched.
						detonators[i].InitMissionTimedBomb ();
					}
				}
			}
			break;
		}
	}
}
