/*
 * Three enums for characters: animation states from idle to death, levels of enemy bullet damage,
 * and action poses.
 */
namespace AnimationController
{
	public enum CharacterAnimationEnum { IDLE, WALK, RUNANDATTACK, HIT, HEADSHOT, DIE }

	public enum EnemyBulletDamage { LOW, MEDIUM, HIGH }

	public enum ActionPose { NONE, SAFE }
}
