using UnityEngine;

/// <summary>
/// The gameplay HUD (Menus_/HUD): registers itself like the menu screens, under the gameplay state,
/// and drives the widgets that MenuManager's forwarders name.
/// </summary>
public class HudMenuManager : MonoBehaviour {
	public UILabel bulletsLabel;
	public UILabel enemiesLabel;
	public GameObject healthBar;
	/// <summary>
	/// Holds one UISprite per BloodSpritesEnum.BloodSprites side, in the enum's order.
	/// </summary>
	public GameObject bloodSprites;
	public GameObject shieldSprite;
	public GameObject headShotSprite;
	public GameObject deathSprite;
	public GameObject objectivePopup;
	public UILabel objectiveLabel;
	public TypeWriterScript labelWriter;
	public GameObject actionButton;
	public GameObject flashBackTimer;
	public GameObject triggerStatusDialog;
	public GameObject aimTarget;
	public GameObject skipButton;
	public GameObject joystick;
	public UILabel healthKitLabel;
	public TouchController touchController;
	public DemoFppGameCS fppGame;
	private UISprite[] blood;
	private TriggerSuccessFailureController trigger;

	void Start() {
		blood = bloodSprites.GetComponentsInChildren<UISprite>();
		deactivateBloodSprites();
		headShotSprite.SetActive(false);
		deathSprite.SetActive(false);
		objectivePopup.SetActive(false);
		actionButton.SetActive(false);
		flashBackTimer.SetActive(false);
		triggerStatusDialog.SetActive(false);
		healthKitLabel.text = UserPrefs.totalHealthKits > 0 ? UserPrefs.totalHealthKits.ToString() : "+";
		setShieldSprite();
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.HUDMENUMANAGER, gameObject);
	}

	void Update() {
		// A blood sprite fades out over a second.
		foreach(UISprite sprite in blood) {
			if(sprite.alpha > 0)
				sprite.alpha = Mathf.Max(0, sprite.alpha - Time.deltaTime);
		}
	}

	public void UpdateEnemyCountText() {
		enemiesLabel.text = (MissionManager.currentMission.TotalEnemiesToKill - MissionManager.currentMission.enemyKilled).ToString();
	}

	public void displayDamageIndicatorSprite(BloodSpritesEnum.BloodSprites bloodSprite, float maxAlphaValue) {
		blood[(int)bloodSprite].alpha = maxAlphaValue;
	}

	public void bloodAnimate() {
		foreach(UISprite sprite in blood)
			sprite.alpha = 1;
	}

	public void deactivateBloodSprites() {
		foreach(UISprite sprite in blood)
			sprite.alpha = 0;
	}

	/// <summary>
	/// Shown while a shield is in use, as long as the shield left.
	/// </summary>
	public void setShieldSprite() {
		shieldSprite.SetActive(UserPrefs.currentShieldType != 0);
		shieldSprite.transform.localScale = new Vector3(UserPrefs.shield / 100f, 1, 1);
	}

	public void setHealthBar(float healthDif) {
		healthBar.transform.localScale = new Vector3(healthDif, 1, 1);
	}

	public void RefillHealth(int healthKitNo) {
		(FindObjectOfType(typeof(HealthManager)) as HealthManager).health = 100;
		setHealthBar(1);
	}

	public void UpdateBulletCountText(int totalBullets, int remainingBullets) {
		bulletsLabel.text = remainingBullets + "/" + totalBullets;
	}

	public void ShowHeadShot() {
		headShotSprite.SetActive(true);
		Invoke("hideHeadShot", 1f);
	}

	void hideHeadShot() {
		headShotSprite.SetActive(false);
	}

	public void displayDeathSprite() {
		deathSprite.SetActive(true);
	}

	public void showMedicalKitTutorial() {
		Instantiate(Resources.Load("Menus_/MedicalKitScreen"));
	}

	public void hideMedicalKitTutorial() {
		Destroy(GameObject.FindGameObjectWithTag("MedicalKitScreen"));
	}

	public void DisablePlayerControls(bool isDisableCamera) {
		touchController.DisableController();
	}

	/// <summary>
	/// Also turns back on the game logic that the briefing turned off.
	/// </summary>
	public void enablePlayerControles() {
		touchController.EnableController();
		fppGame.enabled = true;
	}

	public void DisableControlsOnLevelEnd() {
		touchController.DisableController();
	}

	public void levelEnd() {
		DisableControlsOnLevelEnd();
	}

	public void ReleasePlayerTouches() {
		touchController.DisableController();
		touchController.EnableController();
	}

	public void enableJoyStick() {
		joystick.SetActive(true);
	}

	public void disableJoyStick() {
		joystick.SetActive(false);
	}

	/// <summary>
	/// The fire button; with auto fire off it fires the gun while held.
	/// </summary>
	public bool isDown {
		set {
			if(!UserPrefs.isAutoFire)
				(FindObjectOfType(typeof(GunCS)) as GunCS).manualFire(value);
		}
	}

	public void HideInstructionLabelText(float time) {
		labelWriter.HideText(time);
	}

	public void showText(string text) {
		labelWriter.displayInstruction(text);
	}

	/// <summary>
	/// isShow false only sets the text, hiding the popup.
	/// </summary>
	public void ShowObjectiveComplete(string ObjectiveCompeletionText, bool isShow) {
		objectiveLabel.text = ObjectiveCompeletionText;
		objectivePopup.SetActive(isShow);
	}

	public void ActiveActionButton(TriggerSuccessFailureController triggerSuccessFailureController) {
		trigger = triggerSuccessFailureController;
		actionButton.SetActive(true);
	}

	/// <summary>
	/// The action button's tap (its UIButtonMessage).
	/// </summary>
	void onActionButton() {
		actionButton.SetActive(false);
		trigger.Success();
	}

	public void ShowHideFlashBackTimer(bool isShow) {
		flashBackTimer.SetActive(isShow);
	}

	public void showTriggerStatusDialog() {
		triggerStatusDialog.SetActive(true);
	}

	public void HideTriggerStatusDialog() {
		triggerStatusDialog.SetActive(false);
	}

	public void ShowHideAimTarget(bool isShow) {
		aimTarget.SetActive(isShow);
	}

	public void deactivateSkipButton() {
		skipButton.SetActive(false);
	}
}
