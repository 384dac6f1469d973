/*
 * Lays pooled track segments ahead of the player and returns those left behind. Each Update takes
 * segments from pool segmentPoolIndex until the next spawn point lies segmentsAhead lengths past
 * the player, raising OnEnemySpawn for each one. It then dequeues, oldest first, every segment
 * whose far end is behind the player, raising OnEnemyDestroy before returning it to its pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RollingBall.RollingBallPool;

namespace RollingBall
{
    class LevelEventCreator : MonoBehaviour
    {
        public static event Action<SegmentInfo> OnEnemySpawn;
        public static event Action<SegmentInfo> OnEnemyDestroy;

        [SerializeField] private Transform player;
        [SerializeField] private int segmentPoolIndex;
        [SerializeField] private float segmentLength;
        [SerializeField] private int segmentsAhead;

        private Queue<SegmentInfo> segments = new Queue<SegmentInfo>();
        private Vector3 nextSegmentPosition;

        private void Awake()
        {
            nextSegmentPosition = transform.position;
        }

        private void Update()
        {
            if (player)
            {
                while (nextSegmentPosition.z < player.position.z + segmentLength * segmentsAhead)
                {
                    SegmentInfo segment = PoolManager.Get(segmentPoolIndex).GetComponent<SegmentInfo>();
                    segment.transform.position = nextSegmentPosition;
                    nextSegmentPosition.z += segmentLength;
                    segments.Enqueue(segment);
                    OnEnemySpawn?.Invoke(segment);
                }

                // With a length of 20, a segment at z 20 is returned once the player passes z 40.
                while (segments.Peek().transform.position.z + segmentLength < player.position.z)
                {
                    SegmentInfo segment = segments.Dequeue();
                    OnEnemyDestroy?.Invoke(segment);
                    segment.GetComponent<PoolObject>().Return();
                }
            }
        }
    }
}
