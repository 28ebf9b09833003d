using UnityEngine;
using MissionControler;
using AnimationEnums;

namespace AnimationController
{
	/// <summary>
	/// An enemy soldier: runs to its destination, fires the pool's bullets at the active player once
	/// in range, and dies once, handing its death to its MiniMission (which may bring it back).
	/// </summary>
	public class SoldierController : MonoBehaviour {
		public Transform preferedDestination;
		public bool isHighValueTarget;
		public EscapeDestination escapeDestination;
		public bool isBackUpEnemy;
		public bool isBoss;
		public float waitToReloacteTime = 5f;
		public MiniMission miniMission;
		public bool isStandAlone;
		public bool isRunning;
		public bool inRange;
		public bool isAttackEnabled;
		public EnemySpeed speed;
		public EnemyHealth health;
		public EnemyFireRateLevel fireRate;
		public float attackRange = 50f;

		private Transform destination;
		private string displayText;
		private int hitPoints;
		private bool isDead;
		private float lastShotTime;
		private float spotTime;
		private CharacterAnimationEnum state;
		private ModeController modeController;

		void Start () {
			// LOW health takes 2 hits, MEDIUM 4, HIGH 6 and VERYHIGH 8.
			hitPoints = 2 + (int)health * 2;
			spotTime = Time.time;
			modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		}

		void Update () {
			if(isDead)
				return;
			if(isRunning && destination) {
				// Walking is half the running speed; FAST runs 9 units a second.
				float step = (1 + (int)speed) * (state == CharacterAnimationEnum.WALK ? 1.5f : 3f) * Time.deltaTime;
				Vector3 target = new Vector3(destination.position.x, transform.position.y, destination.position.z);
				transform.position = Vector3.MoveTowards(transform.position, target, step);
				if(transform.position == target) {
					isRunning = false;
					isAttackEnabled = true;
					spotTime = Time.time;
					play(CharacterAnimationEnum.IDLE);
				}
				return;
			}
			GameObject player = modeController.getActivePlayer();
			if(!inRange)
				inRange = Vector3.Distance(transform.position, player.transform.position) <= attackRange;
			// LOW fires every 2 seconds, MEDIUM every 1.5 and HIGH every second.
			if(inRange && isAttackEnabled && Time.time >= lastShotTime + 2f - (int)fireRate * 0.5f &&
			   SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
				lastShotTime = Time.time;
				rotate(player.transform);
				GameObject bullet = modeController.getEnemyBullet();
				bullet.transform.position = transform.position + Vector3.up * 1.5f;
				bullet.transform.rotation = Quaternion.LookRotation(player.transform.position - bullet.transform.position);
				bullet.GetComponent<Bullet>().setDamage((EnemyBulletDamage)fireRate);
				bullet.GetComponent<Bullet>().orignator = transform;
			}
			if(Time.time >= spotTime + waitToReloacteTime) {
				spotTime = Time.time;
				miniMission.shouldITakeCover(gameObject, null, false);
			}
		}

		public void setDestination(Transform destination) {
			this.destination = destination;
		}

		public Transform getDestination() {
			return destination;
		}

		/// <summary>
		/// Turns to face the target, staying level.
		/// </summary>
		public void rotate(Transform target) {
			Vector3 direction = target.position - transform.position;
			direction.y = 0;
			if(direction != Vector3.zero)
				transform.rotation = Quaternion.LookRotation(direction);
		}

		/// <summary>
		/// A HIT costs one hit point, a HEADSHOT or DIE kills; a dead soldier ignores every call.
		/// </summary>
		public void animate(CharacterAnimationEnum newState) {
			if(isDead)
				return;
			switch(newState) {
			case CharacterAnimationEnum.HIT:
				hitPoints--;
				if(hitPoints <= 0) {
					die(CharacterAnimationEnum.DIE);
					return;
				}
				break;
			case CharacterAnimationEnum.HEADSHOT:
				MissionManager.headShots++;
				SingeltonBase<MenuManager>.Instance.showHeadShot();
				die(newState);
				return;
			case CharacterAnimationEnum.DIE:
				die(newState);
				return;
			case CharacterAnimationEnum.WALK:
			case CharacterAnimationEnum.RUNANDATTACK:
				isRunning = true;
				break;
			}
			play(newState);
		}

		/// <summary>
		/// ATTACK opens fire at once; IDLE waits for the player to come in range.
		/// </summary>
		public void enable(EnemyStartingStance stance) {
			isAttackEnabled = true;
			inRange = stance == EnemyStartingStance.ATTACK;
		}

		public void safePose() {
			GetComponent<Animator>().SetBool("SAFE", true);
		}

		public void setDisplayText(string text) {
			displayText = text;
		}

		public void allignWithGround() {
			RaycastHit hit;
			if(Physics.Raycast(transform.position + Vector3.up * 0.2f, Vector3.down, out hit))
				transform.position = hit.point;
		}

		/// <summary>
		/// Brings the soldier back alive at the point, as a new enemy running to the destination
		/// its area gives it.
		/// </summary>
		public void reposition(GameObject point) {
			transform.position = point.transform.position;
			hitPoints = 2 + (int)health * 2;
			isDead = false;
			spotTime = Time.time;
			play(CharacterAnimationEnum.RUNANDATTACK);
		}

		public bool IsVisible {
			get { return GetComponentInChildren<Renderer>().enabled; }
			set {
				foreach(Renderer renderer in GetComponentsInChildren<Renderer>())
					renderer.enabled = value;
			}
		}

		public void LastDeath() {
			animate(CharacterAnimationEnum.DIE);
		}

		void die(CharacterAnimationEnum deathAnimation) {
			isDead = true;
			isRunning = false;
			isAttackEnabled = false;
			play(deathAnimation);
			if(!string.IsNullOrEmpty(displayText))
				SingeltonBase<MenuManager>.Instance.showText(displayText);
			miniMission.removeEnemy(gameObject);
		}

		void play(CharacterAnimationEnum newState) {
			state = newState;
			Animator animator = GetComponent<Animator>();
			foreach(CharacterAnimationEnum animation in System.Enum.GetValues(typeof(CharacterAnimationEnum)))
				animator.SetBool(animation.ToString(), animation == newState);
		}
	}
}
