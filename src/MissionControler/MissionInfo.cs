/*
 * Holds the settings for one mission as public fields: enemy counts and behaviour, time limit and
 * what happens when it ends, rewards and costs, difficulty, image, description and flags for
 * mission kinds. The constructor fills the descriptive, timing, reward and enemy-behaviour fields
 * from its arguments, and every other field keeps its default until set directly on the instance.
 */
using UnityEngine;

namespace MissionControler
{
    public class MissionInfo
    {
        /// <summary>
        /// The constructor does not set the four enemy counts, so they stay 0 until assigned
        /// directly.
        /// </summary>
        public int totalEnemiesToKill;
        public int totalEnemiesOnMap;
        public int maxEnemiesActive;
        public int totalStandaloneEnemies;


        public AnimationEnums.EnemySpeed speed;
        public AnimationEnums.EnemyHealth health;
        public MissionType missionType;
        public MISSION_DIFFICULTY mission_difficulty;
        public int totalTime;
        public string name;
        public string missionImage;
        public bool isNavigationActive;
        public MissionTime time;
        public bool successUponTimeEnd;
        public PlayerPosition position;
        public int skullsToUnlock, cashToEarn, energyToConsume, xpToEarn;
        public GunType guntype;
        /// <summary>
        /// Holds the same array reference passed to the constructor as recommendedWeapons, so later
        /// changes to that array show through here.
        /// </summary>
        public int[] recommendedItems;
        public EnemyFireRateLevel fireRate;
        public EnemyStartingStance enemyStartingStance;
        public bool isObjective;
        /// <summary>
        /// The constructor does not set these flags, so they start false.
        /// </summary>
        public bool isBombDiffusionMission;
        public bool isCivilianRescueLevel;
        public string missionDescription;


        /// <summary>
        /// Parameter order differs from field order, so callers must match arguments by position:
        /// fireRateLevel goes to fireRate, image to missionImage and recommendedWeapons to
        /// recommendedItems.
        /// </summary>
        public MissionInfo(string name, int totalTime, MissionType type, AnimationEnums.EnemySpeed speed, AnimationEnums.EnemyHealth health, EnemyFireRateLevel fireRateLevel, bool isNavigationActive, MissionTime time, bool successUponTimeEnd, int skullsToUnlock, int cashToEarn, int energyToConsume, int[] recommendedWeapons, int xpToEarn, string image, bool isObjective, string missionDescription, MISSION_DIFFICULTY mission_difficulty)
        {
            this.name = name;
            this.totalTime = totalTime;
            this.missionType = type;
            this.isNavigationActive = isNavigationActive;
            this.time = time;
            this.position = position;
            this.successUponTimeEnd = successUponTimeEnd;
            this.skullsToUnlock = skullsToUnlock;
            this.cashToEarn = cashToEarn;
            this.energyToConsume = energyToConsume;
            this.recommendedItems = recommendedWeapons;
            this.speed = speed;
            this.xpToEarn = xpToEarn;
            this.missionImage = image;
            this.health = health;
            this.fireRate = fireRateLevel;
            this.missionDescription = missionDescription;
            this.mission_difficulty = mission_difficulty;
            this.isObjective = isObjective;
           
        }

    }
}
