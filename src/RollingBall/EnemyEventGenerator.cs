/*
 * Spawns pooled enemies on a level segment's enemy points when the level announces a spawn, and
 * returns them to the pool when it announces their removal. Each point rolls separately against
 * chanceForSpawnEnemy. The player's travelled distance picks an easy, medium or hard range of pool
 * indices, and one index is drawn from that range. The two handlers are subscribed to
 * LevelEventCreator's static events only while this component is enabled. Awake must run before
 * any spawn so that the player's distance can be read.
 */
using System.Collections.Generic;
using UnityEngine;
using RollingBall.RollingBallPool;

namespace RollingBall
{
    class EnemyEventGenerator : MonoBehaviour, IEnemyGenerator
    {
        [Header("GameObjects")]
        [SerializeField] GameObject playerDistanceCounter;

        [Header("PointsForChangeDifficulty")]
        [SerializeField] float distancePointForMedium;
        [SerializeField] float distancePointForHard;
        [SerializeField] int minIndexEasyEnemyInPool;
        [SerializeField] int maxIndexEasyEnemyInPool;
        [SerializeField] int minIndexMediumEnemyInPool;
        [SerializeField] int maxIndexMediumEnemyInPool;
        [SerializeField] int minIndexHardEnemyInPool;
        [SerializeField] int maxIndexHardEnemyInPool;
        [SerializeField] float chanceForSpawnEnemy;

        BallMovementWithTurns currentPlayer;

        void Awake()
        {
           // The distance tracker comes from the referenced object's BallMovementWithTurns
           // component, and the thresholds below are compared against its Distance.
           currentPlayer = playerDistanceCounter.GetComponent<BallMovementWithTurns>();
        }

        public void GenerateEnemies(SegmentInfo info)
        {
            var enemyPoints = info.StayEnemyPoints;
            GetEnemyObjectAndSetOnPosition(enemyPoints);
        }

        void GetEnemyObjectAndSetOnPosition(List<GameObject> positions)
        {
            foreach (var point in positions)
            {   
                // Random.Range(0, 1f) is never below 0, so a chance of 0 spawns nothing, while a
                // chance of 0.3 spawns on roughly 30% of points.
                if (Random.Range(0, 1f) < chanceForSpawnEnemy)
                {
                    PoolObject enemyAppearence = new PoolObject();

                    // The bands share their edges, and the first matching branch wins: a distance
                    // exactly equal to distancePointForMedium gets an easy enemy, and one equal to
                    // distancePointForHard gets a medium enemy.
                    if (currentPlayer.Distance <= distancePointForMedium)
                    {
                        // Integer Random.Range excludes its upper bound, so the +1 makes the max
                        // index inclusive; with min 2 and max 4 the draw is 2, 3 or 4.
                        enemyAppearence = PoolManager.Get(Random.Range(minIndexEasyEnemyInPool, maxIndexEasyEnemyInPool + 1));
                    }
                    else if (currentPlayer.Distance >= distancePointForMedium && currentPlayer.Distance <= distancePointForHard)
                    {
                        enemyAppearence = PoolManager.Get(Random.Range(minIndexMediumEnemyInPool, maxIndexMediumEnemyInPool + 1));
                    }
                    else if (currentPlayer.Distance >= distancePointForHard)
                    {
                        enemyAppearence = PoolManager.Get(Random.Range(minIndexHardEnemyInPool, maxIndexHardEnemyInPool + 1));
                    }

                    // Parenting the enemy to its point is what lets ClearEnemies find it later as
                    // that point's child.
                    enemyAppearence.transform.SetParent(point.transform);
                    enemyAppearence.transform.position = point.transform.position;
                }                
            }
        }

        void ClearEnemies(SegmentInfo info)
        {
            foreach (var point in info.StayEnemyPoints)
            {
                if (point.transform.childCount > 0)
                {
                    // Only the first child of each point is returned, which matches the single
                    // enemy placed per point.
                    point.transform.GetChild(0).GetComponent<PoolObject>().Return();
                }
            }
        }

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the static events from calling
            // into a disabled generator.
            LevelEventCreator.OnEnemySpawn += GenerateEnemies;
            LevelEventCreator.OnEnemyDestroy += ClearEnemies;
        }

        void OnDisable()
        {
            LevelEventCreator.OnEnemySpawn -= GenerateEnemies;
            LevelEventCreator.OnEnemyDestroy -= ClearEnemies;
        }
    }
}
