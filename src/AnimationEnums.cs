/*
 * Two enums that grade an enemy's speed and health, from lowest to highest.
 */
namespace AnimationEnums
{
	public enum EnemySpeed { SLOW, MEDIUM, FAST }

	public enum EnemyHealth { LOW, MEDIUM, HIGH, VERYHIGH }
}
