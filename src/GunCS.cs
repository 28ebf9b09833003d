/*
 * Each physics step, the gun casts a ray up to firingRang and stores the result in hit. The ray
 * comes from the laser object in third person, or from the centre of the main camera otherwise. In
 * auto-fire mode the tag of the hit collider decides whether to fire, which crosshair texture to
 * show and whether to zoom, and during the tutorial it schedules state changes through delayed
 * Invoke calls. A shot runs FixedUpdate → FireBullet → HitTarget → instantiateBullet: FireBullet
 * enforces shotInterval and spends ammo, HitTarget reacts to the tag, and instantiateBullet plays
 * the muzzle effects. Reload clears isReloaded until reloadedSuccessfull refills bulletCount after
 * the weapon's ReloadSpeed.
 */
using UnityEngine;
using AnimationController;

[AddComponentMenu("ControlFreak-Demos-CS/GunCS")]
public class GunCS : MonoBehaviour {
	public ParticleSystem shotParticles;
	public Transform hole;
	public AudioClip shotSound;
	public AudioClip emptySound;
	public AudioClip reloadSound;
	public Animator animator;
	/// <summary>
	/// Set by the auto-fire aim logic or by manualFire, and cleared by reloadedSuccessfull;
	/// FixedUpdate calls FireBullet only while it is true.
	/// </summary>
	private bool isFiring;
	/// <summary>
	/// Time.time of the last step that passed FireBullet's interval check, even when that step
	/// reloaded instead of shooting.
	/// </summary>
	private float lastShotTime;
	/// <summary>
	/// When true, FireBullet shoots without decrementing bulletCount.
	/// </summary>
	private bool unlimitedAmmo;
	public Transform projectileOrigin;
	public BulletCS bulletPrefab;
	public bool isThirdPerson;

	public GameObject laser;
	public GameObject bullet;
	/// <summary>
	/// Rebuilt every FixedUpdate and read by HitTarget, so a shot always uses the latest aim.
	/// </summary>
	private RaycastHit hit;
	/// <summary>
	/// Seconds spent aiming at a target tag; auto-fire starts once it reaches delayForAimSetup. At
	/// a 0.02 s fixed step, that takes about eight steps.
	/// </summary>
	private float delayCurrentTime;
	/// <summary>
	/// Seconds spent aiming off target; once it reaches delayForAimUnset, the crosshair turns green
	/// and zoom ends.
	/// </summary>
	private float delayCurrentTimeAimUnse;
	private bool isReadyToFire;
	GameObject playerFirst {
		get;
		set;
	}
	private new Camera camera;
	private GUITexture targetGuiTexture;
	public Texture greenTarget;
	public Texture redTarget;
	private bool targetComplete;
	private bool aimColorChangeCompleted;
	private bool isZoomEnabled;
	/// <summary>
	/// Minimum seconds between shots; Start overwrites it with the weapon's FireRate.
	/// </summary>
	private float shotInterval = 0.175f;
	public int bulletCapacity = 40;
	public int bulletCount = 40;
	public bool isAutoFire = true;
	float delayForAimSetup = 0.15f;
	float delayForAimUnset = 0.2f;
	/// <summary>
	/// Consulted only while the tutorial is not completed; the tutorial Invoke callbacks set it to
	/// true.
	/// </summary>
	bool canFire {
		get;
		set;
	}

	/// <summary>
	/// RaycastHit is a struct, so callers get a copy of the latest ray result.
	/// </summary>
	public RaycastHit GetHitInfo (){
		
		return hit;
	}

	public void SetTriggerState(bool fire) {
	}
	
	/// <summary>
	/// Length of the aiming ray; Start overwrites it with the weapon's FireRange.
	/// </summary>
	public float firingRang = 30;
	
	/// <summary>
	/// Static, so every GunCS instance shares it; HitTarget clears it on the first shot.
	/// </summary>
	public static bool isFirstFire = true;


	/// <summary>
	/// False from Reload until reloadedSuccessfull; this blocks firing and stops a second reload
	/// from being scheduled meanwhile.
	/// </summary>
	private bool isReloaded = true;
	/// <summary>
	/// Firing is locked only while the tutorial is unfinished and the mission number is below 2.
	/// Ammo, fire rate and range all come from WeaponController.currentWeapon.
	/// </summary>
	void Start () {
		playerFirst = GameObject.Find("PLAYER_first");
		if(!UserPrefs.isTutorialCompleted && UserPrefs.currentMissionNo < 2)
			canFire = false;
		else
			canFire = true;
		isFiring = false;
		camera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
		bulletCount = WeaponController.currentWeapon.AmmoCapacity;
		shotInterval = WeaponController.currentWeapon.FireRate;
		firingRang = WeaponController.currentWeapon.FireRange;
		targetGuiTexture = GameObject.FindGameObjectWithTag ("Target").GetComponent<GUITexture> ();
		targetComplete = false;
		aimColorChangeCompleted = false;
		
		displayBulletsCount (WeaponController.currentWeapon.AmmoCapacity, bulletCount);
		modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
	}
	
	void FixedUpdate () {

		// Outside GAMEPLAY the fire animation is cleared and nothing else runs.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY){
			
			animator.SetBool("Fire", false);
			return;
		}
		// Field of view moves 1 degree per step, down to 30 when zoomed and back up to 40
		// otherwise, so a full zoom from 40 takes 10 steps. On the last bullet it drops 2 per step
		// instead: from 40 it goes 38, 36 … 16, then 14, and stops there because the check runs
		// before subtracting.
		if(MissionManager.LastBullet == false){
			if(isZoomEnabled){
				if(camera.fieldOfView > 30){
					camera.fieldOfView -= 1;
				}
			}
			else
			{
				if(camera.fieldOfView < 40){
					camera.fieldOfView += 1;
				}		
				
			}
		}
		else{
			if(MissionManager.currentMission.IsObjectiveAciveDone){
				if(camera.fieldOfView > 15){
					camera.fieldOfView -= 2;
				}
			
			}
		}
		
		
		Ray ray;
		if (isThirdPerson) {			
			ray = new Ray (laser.transform.position, laser.transform.forward);
			Debug.DrawRay (ray.origin, ray.direction * firingRang, Color.yellow);

			// Resetting hit means a miss leaves hit.transform null instead of keeping the previous
			// target.
			hit = new RaycastHit ();
			Physics.Raycast (laser.transform.position, laser.transform.forward, out hit, firingRang);
		} else {
			ray = camera.ViewportPointToRay (new Vector3 (0.5F, 0.5F, 0)); 
			Debug.DrawRay (ray.origin, ray.direction * firingRang, Color.yellow);
			hit = new RaycastHit ();
			Physics.Raycast (ray, out hit, firingRang);
		}
		// Tag-driven aiming applies only in auto-fire mode; otherwise isFiring is left to
		// manualFire.
		if (UserPrefs.isAutoFire) {
			if (hit.transform) {
				// A non-target surface stops firing at once, but the crosshair and zoom reset only
				// after 0.2 s off target. hitTransformRef is recorded for LastAnimationHit in both
				// branches.
				if (!hit.collider.gameObject.CompareTag ("ShootingTarget") &&
					    !hit.collider.gameObject.CompareTag ("Enemy") &&
					    !hit.collider.gameObject.CompareTag ("Head") && !hit.collider.gameObject.CompareTag ("Body")) {
					isFiring = false;
					delayCurrentTimeAimUnse += Time.deltaTime;
					if (delayCurrentTimeAimUnse >= delayForAimUnset) {
						delayCurrentTime = 0;
						targetGuiTexture.texture = greenTarget;
						isZoomEnabled = false;
					}    
					hitTransformRef = hit;           
					
				} else
					if (hit.collider.gameObject.CompareTag ("ShootingTarget") || hit.collider.gameObject.CompareTag ("Enemy") ||
					    hit.collider.gameObject.CompareTag ("Head") || hit.collider.gameObject.CompareTag ("Body")) {
						hitTransformRef = hit;
						// The guard flags ensure each tutorial callback is scheduled once, rather
						// than on every step the target stays under the crosshair.
						if(!UserPrefs.isTutorialCompleted){
							if (TutorialControl.Instance.currentState == TutorialControl.TutorialState.AIM_SHOOTING_TARGET) {
							if (!targetComplete) {
								targetComplete = true;
								Invoke ("AimSuccessful", 3);
							}
						} else if (TutorialControl.Instance.currentState == TutorialControl.TutorialState.AIM_COLOR_CHANGE_SUCCESSFUL) {
							if (!aimColorChangeCompleted) {
								aimColorChangeCompleted = true;
								// Firing is enabled after 1 s, and at 3 s stopFiringForTutorial
								// moves the tutorial to DONE.
								Invoke ("startFiringForTutorial", 1);
								Invoke ("stopFiringForTutorial", 3);
							}
						} else if (TutorialControl.Instance.currentState == TutorialControl.TutorialState.AIM_SHOOTING_ENEMY_SUCCESSFUL) {
							if (!targetComplete) {
								targetComplete = true;
								Invoke ("AimEnemySuccessful", 1);
							}
						} else if (TutorialControl.Instance.currentState == TutorialControl.TutorialState.AIM_SHOOTING_ENEMY_SUCCESSFUL_LEVEL3) {
							// isStoryModeActive acts as a one-shot flag that this branch consumes.
							if (ModeController.isStoryModeActive) {

								ModeController.isStoryModeActive = false;
								Invoke ("AimEnemySuccessful", 1);
							}
						}
				}
						// Being on target resets the off-target timer and advances the on-target
						// one.
						delayCurrentTimeAimUnse = 0;
						delayCurrentTime += Time.deltaTime;
						// The crosshair turns red from mission 2 onward, or in mission 1 only in
						// the three listed tutorial states.
						if (UserPrefs.currentMissionNo > 1 ||
						    (UserPrefs.currentMissionNo == 1 &&
						    (TutorialControl.Instance.currentState == TutorialControl.TutorialState.AIM_COLOR_CHANGE_SUCCESSFUL ||
						    TutorialControl.Instance.currentState == TutorialControl.TutorialState.SHOOT_OTHER_TARGET ||
						    TutorialControl.Instance.currentState == TutorialControl.TutorialState.SHOOT_THIRD_TARGET))) {
							
							targetGuiTexture.texture = redTarget;
						}
						// After 0.15 s on target, firing and zoom begin if the tutorial is done or
						// canFire allows it.
						if (delayCurrentTime >= delayForAimSetup) {
							if(UserPrefs.isTutorialCompleted){
								isFiring = true;
								isZoomEnabled = true;
							}
							else if(canFire){
							isFiring = true;
							isZoomEnabled = true;
							}
							else
								isFiring = false;

							// This tutorial state zooms in even when canFire keeps the gun from
							// firing.
							if(UserPrefs.currentMissionNo == 1 && TutorialControl.Instance.currentState == TutorialControl.TutorialState.AIM_SHOOTING_TARGET_SUCCESSFUL){
							 	isZoomEnabled = true;
							}
						}
				
				}
			} else if(hit.transform == null){
				// Nothing was hit within range: stop firing, unzoom and show the green crosshair.
				isFiring = false;
				isZoomEnabled = false;
				targetGuiTexture.texture = greenTarget;
				
			}
		}
			
		// No shots while reloading or on the last bullet; a leftover Fire animation is cleared
		// once firing stops.
		if (isFiring == true && isReloaded && !MissionManager.LastBullet) {
			FireBullet ();
		} else if (animator.GetBool ("Fire") == true && isFiring == false) {
			animator.SetBool("Fire", false);
		}

	
		// Automatic reload when the clip is empty; the isReloaded check keeps it from being
		// rescheduled every step.
		if (isReloaded == true && bulletCount <=0) {
			Reload ();
		}
	}

	/// <summary>
	/// Sets the firing flag directly; FixedUpdate acts on it as long as the gun is reloaded.
	/// </summary>
	public void manualFire(bool fire) {
		isFiring = fire;

	}

	/// <summary>
	/// Sets the tutorial to DONE, then sets canFire again after 10 s through
	/// startFireForEnemyForTutorial.
	/// </summary>
	void stopFiringForTutorial(){
		canFire = true;
		TutorialControl.Instance.SetState (TutorialControl.TutorialState.DONE);
		
		Invoke ("startFireForEnemyForTutorial", 10);
	}

	/// <summary>
	/// Moves to AIM_SHOOTING_TARGET_SUCCESSFUL only if the tutorial is not already in that state.
	/// </summary>
	void AimSuccessful(){
		if (TutorialControl.Instance.currentState != TutorialControl.TutorialState.AIM_SHOOTING_TARGET_SUCCESSFUL)
			TutorialControl.Instance.SetState (TutorialControl.TutorialState.AIM_SHOOTING_TARGET_SUCCESSFUL);
	}

	/// <summary>
	/// Enables enemies and logs a design event such as "Tutorial:Mission1:Fired".
	/// </summary>
	void AimEnemySuccessful(){
		Debug.Log ("AimEnemySuccessful............... ENABLE_ENEMY");
		TutorialControl.Instance.SetState (TutorialControl.TutorialState.ENABLE_ENEMY);

		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Mission" + UserPrefs.currentMissionNo + ":Fired");
	}

	void startFireForEnemyForTutorial(){
		canFire = true;
	}

	void startFiringForTutorial(){
		TutorialControl.Instance.SetState (TutorialControl.TutorialState.FIRING_SHOOTING_TARGET);
		canFire = true;
	}

	/// <summary>
	/// Fire and reload animations are switched at once. The refill happens later in
	/// reloadedSuccessfull, and the sound plays only if an AudioSource and clip exist and sound is
	/// enabled.
	/// </summary>
	public void Reload() {
		isReloaded = false;
		animator.SetBool ("Fire", false);
		animator.SetBool ("Reload", true);
		Invoke ("reloadedSuccessfull", WeaponController.currentWeapon.ReloadSpeed);	
		
		if (GetComponent<AudioSource>() != null && reloadSound != null) {
			GetComponent<AudioSource>().loop = false;
			if(UserPrefs.isSoundEnabled)
				GetComponent<AudioSource>().PlayOneShot(reloadSound);
		}
	}
	
	/// <summary>
	/// The negative start means aiming needs 0.25 + 0.15 = 0.4 s on target before auto-fire resumes
	/// after a reload.
	/// </summary>
	void reloadedSuccessfull(){
		delayCurrentTime = -0.25f;
		isFiring = false;
		animator.SetBool ("Reload", false);
		isReloaded = true;
		bulletCount = WeaponController.currentWeapon.AmmoCapacity;
		displayBulletsCount (WeaponController.currentWeapon.AmmoCapacity,bulletCount);
	}
	
	/// <summary>
	/// With shotInterval 0.175 and a 0.02 s fixed step, a shot passes every ninth step (0.18 s).
	/// Steps inside the interval clear the Fire animation, and the ammo display refreshes on every
	/// call.
	/// </summary>
	void FireBullet() {
		if (Time.time - lastShotTime >= shotInterval) {
			lastShotTime = Time.time;
			
			if(unlimitedAmmo == true || bulletCount >0){
				if (unlimitedAmmo == false) {
					bulletCount--;
				}
				animator.SetBool("Fire", true);
				HitTarget();
			}
			else if(isReloaded == true && bulletCount <=0){
				Reload();
			}
		} else {
			animator.SetBool("Fire", false);
		}
	
		displayBulletsCount (WeaponController.currentWeapon.AmmoCapacity,bulletCount);

	}

	/// <summary>
	/// The hit collider's tag picks the reaction. Controllers are looked up on the hit transform's
	/// root first, then on the hit transform itself.
	/// </summary>
	public void HitTarget(){


		if(isFirstFire){
			isFirstFire = false;
		}
		if (hit.transform) {
			UserPrefs.hitRaycastPoint = hit.point;
			// A body hit plays the HIT animation on a soldier and/or kidnapper controller and
			// counts toward total hits.
			if (hit.collider.transform.tag == "Body") {
				if (hit.transform.root.GetComponent<SoldierController> ()) {
					hit.transform.root.GetComponent<SoldierController> ().animate (CharacterAnimationEnum.HIT);
				}
				else if(hit.transform.GetComponent<SoldierController> ()){
					hit.transform.GetComponent<SoldierController> ().animate (CharacterAnimationEnum.HIT);
				}
				if (hit.transform.root.GetComponent<KidnaperController> ()) {
					hit.transform.root.GetComponent<KidnaperController> ().animate (CharacterAnimationEnum.HIT);
				}
				else if(hit.transform.GetComponent<KidnaperController> ()){
					hit.transform.GetComponent<KidnaperController> ().animate (CharacterAnimationEnum.HIT);
				}
				// During the last-bullet animation, a camera-following bullet is spawned at the
				// weapon pivot.
				if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LASTBULLETANIMATION)
				{
					Instantiate(Resources.Load("BulletWithCamera"),WeaponController.mainPivotPoint.position,WeaponController.mainPivotPoint.rotation);
				}   
			instantiateBullet();
				// The flesh effect is rotated by the player's Euler angles with the y angle
				// negated.
				if(playerFirst == null)
					playerFirst = GameObject.Find("PLAYER_first");
				Vector3 rotation = playerFirst.transform.eulerAngles;
				Instantiate (Resources.Load ("effects/impactFlesh"), hit.point, Quaternion.Euler (rotation.x, -rotation.y, rotation.z));  
			MissionManager.IncrimentTotalHits ();
			}
			else if (hit.collider.transform.tag == "Head") {
					// A head hit mirrors the body case but plays HEADSHOT and uses a fixed effect
					// rotation.
					if (hit.transform.root.GetComponent<SoldierController> ()) {
						hit.transform.root.GetComponent<SoldierController> ().animate (CharacterAnimationEnum.HEADSHOT);
					}
					else if(hit.transform.GetComponent<SoldierController> ()){
						hit.transform.GetComponent<SoldierController> ().animate (CharacterAnimationEnum.HEADSHOT);
					}
					if (hit.transform.root.GetComponent<KidnaperController> ()) {
						hit.transform.root.GetComponent<KidnaperController> ().animate (CharacterAnimationEnum.HEADSHOT);
					}
					else if(hit.transform.GetComponent<KidnaperController> ()){
						hit.transform.GetComponent<KidnaperController> ().animate (CharacterAnimationEnum.HEADSHOT);
					}
					if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LASTBULLETANIMATION)
					{
						Instantiate(Resources.Load("BulletWithCamera"),WeaponController.mainPivotPoint.position,WeaponController.mainPivotPoint.rotation);
					}
					instantiateBullet();
					Instantiate (Resources.Load ("effects/impactFlesh"), hit.point, Quaternion.Euler (-90, 0, 0));
					MissionManager.IncrimentTotalHits ();
			} else if (hit.collider.transform.tag == "ShootingTarget") {
				// A shooting target shows a glass impact and triggers any DetonatorController
				// above it. An existing Rigidbody is made dynamic and pushed along the gun's
				// forward axis with half its mass.
				instantiateBullet();
				Instantiate (Resources.Load ("effects/impactGlass"), hit.point, Quaternion.Euler (180, 0, 0));
				if(hit.transform.GetComponentInParent <DetonatorController>()){
					hit.transform.GetComponentInParent <DetonatorController>().WaitBeforExplode();
				}
				if(hit.transform.gameObject.GetComponent<Rigidbody>()){
					hit.transform.gameObject.GetComponent<Rigidbody>().isKinematic = false;
					hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = true;
					hit.transform.gameObject.GetComponent<Rigidbody> ().AddForceAtPosition((hit.transform.gameObject.GetComponent<Rigidbody> ().mass/2) * transform.forward, hit.point);
	}
				// In mission 1, count is shared across all targets. On the fourth hit, a target
				// without a Rigidbody gets one, is pushed with 5× its mass and notified, and is
				// untagged so it no longer counts as a target.
				if(UserPrefs.currentMissionNo ==1 ){
					count++;
					if(count>3 && !hit.transform.gameObject.GetComponent<Rigidbody>()){
						hit.transform.gameObject.AddComponent(typeof(Rigidbody));
						hit.transform.gameObject.GetComponent<Rigidbody>().isKinematic = false;
						hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = true;
						hit.transform.gameObject.GetComponent<Rigidbody> ().AddForceAtPosition(hit.transform.gameObject.GetComponent<Rigidbody> ().mass * 5 * transform.forward, hit.point);
						
						if(hit.transform.GetComponent<TutorialTargetController>()){
							hit.transform.GetComponent<TutorialTargetController>().gotHit(true);
					}
						count=0;
						hit.transform.gameObject.tag = "Untagged";
					}
				
						if(hit.transform.GetComponent<TutorialTargetController>()){
							hit.transform.GetComponent<TutorialTargetController>().gotHit(true);
						}
				}
				
			} else if (hit.collider.transform.tag == "Enemy") {
				// An enemy hit triggers the death sound state and plays the DIE animation on a
				// SoldierController only.
				instantiateBullet();
				
				Vector3 rotation = GameObject.Find("PLAYER_first").transform.eulerAngles;
				Instantiate (Resources.Load ("effects/impactFlesh"), hit.point, Quaternion.Euler (rotation.x, -rotation.y, rotation.z));
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ENEMYDEATHSOUND);
				
				if (hit.transform.root.GetComponent<SoldierController> ()) {
					hit.transform.root.GetComponent<SoldierController> ().animate (CharacterAnimationEnum.DIE);
				}
				else if(hit.transform.GetComponent<SoldierController> ()){
					hit.transform.GetComponent<SoldierController> ().animate (CharacterAnimationEnum.DIE);
				}
				// Same mission-1 hit counting as shooting targets, but no Rigidbody is added.
				if(UserPrefs.currentMissionNo ==1){
					count++;
					if(count>3 && !hit.transform.gameObject.GetComponent<Rigidbody>()){
						if(hit.transform.GetComponent<TutorialTargetController>()){
							hit.transform.GetComponent<TutorialTargetController>().gotHit(true);
						}
						count=0;
						hit.transform.gameObject.tag = "Untagged";
					}
					
					if(hit.transform.GetComponent<TutorialTargetController>()){
						hit.transform.GetComponent<TutorialTargetController>().gotHit(true);
					}
				}
			} else if (hit.collider.transform.tag == "Enemy_") {
				
				// The Enemy_ tag spawns the bullet prefab from the laser object, alongside the
				// flesh effect.
				Instantiate (bullet, laser.transform.position, laser.transform.rotation);
				
				Instantiate (Resources.Load ("effects/impactFlesh"), hit.point, Quaternion.Euler (-90, 0, 0));
				instantiateBullet();
			} else if (hit.collider.transform.tag == "GroundOrWall") { 
				// Wall and metal hits add a bullet-hole decal to the tag-specific impact effect.
				Instantiate (Resources.Load ("effects/impactWood"), hit.point, Quaternion.Euler (180, 0, 0));

				Instantiate (hole, hit.point, Quaternion.Euler (180, 0, 0));
				instantiateBullet();
				} else if (hit.collider.transform.tag == "Metal") {
				Instantiate (Resources.Load ("effects/impactMetal"), hit.point, Quaternion.Euler (180, 0, 0));
				
				Instantiate (hole, hit.point, Quaternion.Euler (180, 0, 0));
				instantiateBullet();
			} else {
				// Any other tag gets only the muzzle effects.
				instantiateBullet();
			}			
		} else if(!UserPrefs.isAutoFire) {
			// In manual mode a shot into empty space still shows muzzle effects; in auto-fire mode
			// a miss shows nothing.
			instantiateBullet();
		}
 				
	}
					

		
/// <summary>
/// Takes a bullet object from ModeController and places it at the weapon pivot. The light flashes
/// only when shot particles are assigned, and the shot sound plays at half pitch during the last
/// bullet.
/// </summary>
void instantiateBullet(){

			var bulletInstance = modeController.getEnemyBullet();

						bulletInstance.transform.rotation = 	WeaponController.mainPivotPoint.rotation;
						bulletInstance.transform.position = 	WeaponController.mainPivotPoint.position;
			if (shotParticles != null) {
				shotParticles.transform.position = WeaponController.mainPivotPoint.position;
				shotParticles.Play();
			if(fireLight)
			fireLight.GetComponent<FireLightControl>().switchLightOn();
			}
				
			if (GetComponent<AudioSource>() != null && shotSound != null) {
				GetComponent<AudioSource>().loop = false;
				if(MissionManager.LastBullet) {
					GetComponent<AudioSource>().pitch = 0.5f ;
				}
				else {
					GetComponent<AudioSource>().pitch = 1f ;
				}
				if(UserPrefs.isSoundEnabled)
					GetComponent<AudioSource>().PlayOneShot(shotSound);
				}
			}

	private ModeController modeController;
	/// <summary>
	///     displayBulletsCount has data only of total and remaning bullets. No more numbers here
	/// </summary>
	public void displayBulletsCount(int totalBullets,int remainingBullets) {
		SingeltonBase<MenuManager>.Instance.updateBulletCountText(totalBullets,remainingBullets);
	}

	/// <summary>
	/// Uses the last hit recorded by auto-fire aiming to play the final death animation and spawn a
	/// flesh effect there.
	/// </summary>
	public void LastAnimationHit(){
		if (hitTransformRef.transform.root.GetComponent<SoldierController> ()) {
					hitTransformRef.transform.root.GetComponent<SoldierController> ().LastDeath();
				}
				else if(hitTransformRef.transform.GetComponent<SoldierController> ()){
					hitTransformRef.transform.GetComponent<SoldierController> ().LastDeath();
				}
				if (hitTransformRef.transform.root.GetComponent<KidnaperController> ()) {
					hitTransformRef.transform.root.GetComponent<KidnaperController> ().LastDeath();
				}
				else if(hitTransformRef.transform.GetComponent<KidnaperController> ()){
					hitTransformRef.transform.GetComponent<KidnaperController> ().LastDeath();
				}
		Instantiate(Resources.Load("effects/impactFlesh"),hitTransformRef.point,Quaternion.Euler(playerFirst.transform.eulerAngles.x,-playerFirst.transform.eulerAngles.y,playerFirst.transform.eulerAngles.z));
	}


	/// <summary>
	/// Assigned only in the auto-fire branch when the ray hits something.
	/// </summary>
	private RaycastHit hitTransformRef;
	public Light fireLight;
	/// <summary>
	/// Mission-1 hit counter shared by all shooting targets and enemies; it resets to 0 after a
	/// target is knocked over.
	/// </summary>
	private int count;
}
