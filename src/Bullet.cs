/*
 * Moves a pooled projectile along its forward axis every frame and returns it to ObjectPoolNew
 * when its time or distance runs out or when it hits something. OnEnable resets the per-flight
 * state, Update advances the bullet and opens collisions after a 0.02 second grace period, and
 * OnTriggerEnter turns a hit on one of eight directional player colliders into shield or health
 * loss on the parent HealthManager plus a blood overlay on the matching screen side. The
 * isDeactivated flag, checked by every damage branch, lets one flight apply at most one such hit.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    /// <summary>
    /// Passed to HealthManager.subtractHealth when a hit lands with no shield equipped; set through
    /// setDamage.
    /// </summary>
    public AnimationController.EnemyBulletDamage damage;
	/// <summary>
	/// Units per second along the forward axis; Update also subtracts it, scaled by frame time,
	/// from distLeft.
	/// </summary>
	public float speed = 50;
	public float lifeTime = 1.5f; // time to destoy the bullet
	public float dist = 10000.0f; // maximum travel distance       
	
	private float spawnTime;
	private float distLeft; // travel distance left in this flight
	private Transform tr;
	/// <summary>
	/// False until 0.02 seconds after OnEnable; while false, triggers are ignored and only a
	/// Civilian collision can end the flight.
	/// </summary>
	private bool isCollisionEnable;
	public Transform orignator; // for AI enemies
	/// <summary>
	/// Set by the first counted hit or by touching an untracked trigger; once set, no further
	/// damage is dealt this flight.
	/// </summary>
	private bool isDeactivated;

	public void setDamage(AnimationController.EnemyBulletDamage bulletDamage){
		damage = bulletDamage;
	}

	// Called when the object is active
	void OnEnable() {
		// OnEnable runs every time the bullet is taken from the pool, so the spawn time, distance
		// and flags must be reset here rather than in Start.
		tr = transform;
		spawnTime = Time.time;
		distLeft = dist;
		isCollisionEnable=false;
		isDeactivated=false;
	}
	
	void OnCollisionEnter(Collision collision) { // called when the bullet hits an object
		if(collision.collider.name.Equals("Civilian")){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
		}
		if(isCollisionEnable){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
		}
		
		if(collision.collider.name.Equals("drumExplosive")){
		}
	}
	
	void OnTriggerEnter(Collider other) {
		
		// Triggers in the first 0.02 seconds are dropped entirely, including the untracked-tag
		// case at the end.
		if(!isCollisionEnable){
			return;
		}
		// All eight directional branches run the same steps and differ only in tag and blood
		// sprite: pool the bullet, set isDeactivated, then take shield or health.
		if(other.tag.Equals("FrontCollider")&&!isDeactivated){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
			isDeactivated=true;
            // Any nonzero shield type absorbs the hit through SubtractShield, which takes no
            // damage value, so damage only matters when no shield is equipped.
            if (UserPrefs.currentShieldType != 0)
            {
                other.GetComponentInParent<HealthManager>().SubtractShield();
            }
            else
            {
                other.GetComponentInParent<HealthManager>().subtractHealth(damage);
            }
			// Front maps to TOP; the later branches map Back to BOTTOM and Left or Right to the
			// matching side.
			MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.TOP,1f);
			
			
		}else if(other.tag.Equals("FrontLeftCollider")&&!isDeactivated){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
			isDeactivated=true;
            if (UserPrefs.currentShieldType != 0)
            {
                other.GetComponentInParent<HealthManager>().SubtractShield();
            }
            else
            {
                other.GetComponentInParent<HealthManager>().subtractHealth(damage);
            }
			MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.TOP_LEFT,1f);
			
		}else if(other.tag.Equals("FrontRightCollider")&&!isDeactivated){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
			isDeactivated=true;
            if (UserPrefs.currentShieldType != 0)
            {
                other.GetComponentInParent<HealthManager>().SubtractShield();
            }
            else
            {
                other.GetComponentInParent<HealthManager>().subtractHealth(damage);
            }
			MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.TOP_RIGHT,1f);
			
		}else if(other.tag.Equals("BackCollider")&&!isDeactivated){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
			isDeactivated=true;
            if (UserPrefs.currentShieldType != 0)
            {
                other.GetComponentInParent<HealthManager>().SubtractShield();
            }
            else
            {
                other.GetComponentInParent<HealthManager>().subtractHealth(damage);
            }
			MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.BOTTOM,1f);
			
			
		}else if(other.tag.Equals("BackLeftCollider")&&!isDeactivated){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
			isDeactivated=true;
            if (UserPrefs.currentShieldType != 0)
            {
                other.GetComponentInParent<HealthManager>().SubtractShield();
            }
            else
            {
                other.GetComponentInParent<HealthManager>().subtractHealth(damage);
            }
			MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.BOTTOM_LEFT,1f);
			
		}else if(other.tag.Equals("BackRightCollider")&&!isDeactivated){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
			isDeactivated=true;
            if (UserPrefs.currentShieldType != 0)
            {
                other.GetComponentInParent<HealthManager>().SubtractShield();
            }
            else
            {
                other.GetComponentInParent<HealthManager>().subtractHealth(damage);
            }
			MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.BOTTOM_RIGHT,1f);
			
		}else if(other.tag.Equals("LeftCollider")&&!isDeactivated){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
			isDeactivated=true;
            if (UserPrefs.currentShieldType != 0)
            {
                other.GetComponentInParent<HealthManager>().SubtractShield();
            }
            else
            {
                other.GetComponentInParent<HealthManager>().subtractHealth(damage);
            }
			MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.LEFT,1f);
			
		}else if(other.tag.Equals("RightCollider")&&!isDeactivated){
			ObjectPoolNew.instance.PoolObject(this.gameObject);
			isDeactivated=true;
            if (UserPrefs.currentShieldType != 0)
            {
                other.GetComponentInParent<HealthManager>().SubtractShield();
            }
            else
            {
                other.GetComponentInParent<HealthManager>().subtractHealth(damage);
            }
			MenuManager.Instance.BloodAnimation(BloodSpritesEnum.BloodSprites.RIGHT,1f);
			
		}
		//If the bullet touches any other thing then let it pass 
		else if(!other.tag.Equals("PlayerCollider")){
			// Any other tag except PlayerCollider sets the flag without pooling, so the bullet
			// keeps flying but can no longer damage the player this flight.
			isDeactivated=true;
		}
	} 
	
	void Update () {
		
		if(Time.time>spawnTime+0.02f){
			isCollisionEnable=true;
		}
		
		// moving the bullet
		tr.position += tr.forward * speed *Time.deltaTime;      
		// Movement above and this decrement both scale by Time.deltaTime, so at speed 50 and 60
		// frames per second each frame covers about 0.83 units.
		distLeft -= speed *Time.deltaTime;  // checking the travel distance
		// With the defaults (speed 50, lifeTime 1.5, dist 10000) the time limit ends the flight
		// after about 75 units, so dist only decides for much faster or longer-lived bullets.
		if (Time.time > spawnTime + lifeTime || distLeft < 0.0f) // destroying the bullet if it travelled too far or existed too long
		{
			ObjectPoolNew.instance.PoolObject(this.gameObject);
		}
		
	}
}
