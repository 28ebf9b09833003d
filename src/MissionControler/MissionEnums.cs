/*
 * Enums that describe a mission: its type, difficulty, time of day, player position, gun, enemy
 * fire rate and the enemies' starting stance.
 */
namespace MissionControler
{
    public enum MissionType { ELIMINATE, ASSASSINATE, DEFUSE, RESCUE, SURVIVE }

    public enum MISSION_DIFFICULTY { EASY, MEDIUM, HARD }

    public enum MissionTime { DAY, NIGHT }

    public enum PlayerPosition { GROUND }

    public enum GunType { RIFLE }

    public enum EnemyFireRateLevel { LOW, MEDIUM, HIGH }

    public enum EnemyStartingStance { IDLE, WALK, RUN, ATTACK }
}
