using UnityEngine;

/// <summary>
/// The tutorial's current step, which the tutorial missions' scripts read and set.
/// </summary>
public class TutorialControl : SingeltonBase<TutorialControl> {
	public enum TutorialState {
		WELCOME,
		AIM_SHOOTING_TARGET,
		AIM_SHOOTING_TARGET_SUCCESSFUL,
		AIM_COLOR_CHANGE_SUCCESSFUL,
		FIRING_SHOOTING_TARGET,
		SHOOT_OTHER_TARGET,
		SHOOT_THIRD_TARGET,
		DONE,
		AIM_SHOOTING_ENEMY_SUCCESSFUL,
		ENABLE_ENEMY,
		DISABLE_ENEMY,
		REMOVE_WALK_SPRITE,
		CAMERA_THIRD_TUTORIAL,
		MOVE_DOWNSTAIRS,
		MOVE_SUCCESSFUL,
		TUTORIAL_LEVEL_2_WELCOME,
		TUTORIAL_LEVEL_3_WELCOME,
		AIM_SHOOTING_ENEMY_SUCCESSFUL_LEVEL3
	};

	public TutorialState currentState;
	/// <summary>
	/// Which point the camera tutorial looks at next.
	/// </summary>
	public static int lookAtNo;

	public void SetState(TutorialState state) {
		currentState = state;
	}

	/// <summary>
	/// Moves the tutorial on from the steps that wait for nothing else; the gun's callbacks move it
	/// on from the others.
	/// </summary>
	void Update() {
		switch(currentState) {
			case TutorialState.WELCOME:
				SetState(TutorialState.AIM_SHOOTING_TARGET);
				break;
			case TutorialState.AIM_SHOOTING_TARGET_SUCCESSFUL:
				SetState(TutorialState.AIM_COLOR_CHANGE_SUCCESSFUL);
				break;
			case TutorialState.TUTORIAL_LEVEL_2_WELCOME:
				SetState(TutorialState.AIM_SHOOTING_ENEMY_SUCCESSFUL);
				break;
		}
	}
}
