using UnityEngine;

namespace AnimationController
{
	/// <summary>
	/// A hostage taker: any hit on it kills it.
	/// </summary>
	public class KidnaperController : MonoBehaviour {
		private bool isDead;

		public void animate(CharacterAnimationEnum state) {
			if(state == CharacterAnimationEnum.HIT || state == CharacterAnimationEnum.HEADSHOT || state == CharacterAnimationEnum.DIE)
				LastDeath();
		}

		public void LastDeath() {
			if(isDead)
				return;
			isDead = true;
			GetComponent<Animator>().SetBool("DIE", true);
		}
	}
}
