using UnityEngine;
using AnimationController;

/// <summary>
/// The player's health, on the parent of the side colliders that enemy bullets hit; while a shield
/// is in use the shield takes the hits instead.
/// </summary>
public class HealthManager : MonoBehaviour {
	public float health = 100;

	public void subtractHealth(EnemyBulletDamage damage) {
		if(health <= 0)
			return;
		// LOW takes 5 points, MEDIUM 10 and HIGH 15.
		health = Mathf.Max(0, health - 5 * ((int)damage + 1));
		SingeltonBase<MenuManager>.Instance.setHealthBar(health / 100f);
		if(health <= 0) {
			SingeltonBase<MenuManager>.Instance.displayDeathSprite();
			MissionManager.missionFailedReason = Constants.MISSION_FAIL_PLAYERDEAD;
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELFAIL);
		}
	}

	/// <summary>
	/// Each hit takes 10 of the shield's 100; an empty shield is no longer in use.
	/// </summary>
	public void SubtractShield() {
		UserPrefs.shield -= 10;
		if(UserPrefs.shield <= 0) {
			UserPrefs.shield = 0;
			UserPrefs.currentShieldType = 0;
		}
		SingeltonBase<MenuManager>.Instance.setShieldSprite();
	}
}
