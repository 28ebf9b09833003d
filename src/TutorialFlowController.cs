using UnityEngine;

/// <summary>
/// Steps of the tutorial flow through the menus; UserPrefs.TutorialFlowState keeps the current one.
/// </summary>
public class TutorialFlowController : MonoBehaviour {

	public enum FLOW_STATE
	{
		NONE,
		MISSION_1_START,
		MISSION_2_START,
		MISSION_3_STORE
	};
}
