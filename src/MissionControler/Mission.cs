using UnityEngine;
using AnimationEnums;
using AnimationController;

namespace MissionControler
{
    /// <summary>
    /// The mission being played, made from its MissionInfo: its kill count, its objective and the
    /// enemies it spawns from the prefabs in Resources/Enemies.
    /// </summary>
    public class Mission
    {
        public MissionInfo missionInfo;
        public int TotalEnemiesToKill;
        public int enemyKilled;
        public PersonEnum.StanceEnum enemyStartingStance;
        public bool IsObjectiveAciveDone;

        public Mission(MissionInfo missionInfo)
        {
            this.missionInfo = missionInfo;
            if (missionInfo.enemyStartingStance == EnemyStartingStance.WALK || missionInfo.enemyStartingStance == EnemyStartingStance.RUN)
                enemyStartingStance = PersonEnum.StanceEnum.MOVING;
            else
                enemyStartingStance = PersonEnum.StanceEnum.STANDING;
        }

        public GameObject instantiateRandomEnemy(GameObject spawnPoint, EnemySpeed speed, EnemyHealth health)
        {
            return instantiateEnemy("Enemies/Enemy", spawnPoint, speed, health);
        }

        public GameObject instantiateBoss(GameObject spawnPoint, EnemySpeed speed, EnemyHealth health)
        {
            return instantiateEnemy("Enemies/Boss", spawnPoint, speed, health);
        }

        GameObject instantiateEnemy(string prefab, GameObject spawnPoint, EnemySpeed speed, EnemyHealth health)
        {
            GameObject enemy = (GameObject)Object.Instantiate(Resources.Load(prefab), spawnPoint.transform.position, spawnPoint.transform.rotation);
            SoldierController soldierController = enemy.GetComponent<SoldierController>();
            soldierController.speed = speed;
            soldierController.health = health;
            soldierController.fireRate = missionInfo.fireRate;
            return enemy;
        }

        /// <summary>
        /// The mission's side of a death: the kill is counted, and the last one ends the fight.
        /// </summary>
        public void respawnRemainingEnemies(GameObject diedEnemy)
        {
            enemyKilled++;
            if (enemyKilled >= TotalEnemiesToKill)
                MissionManager.LastBulletAnimation();
        }
    }
}
