/*
 * Exposes a segment's serialized stayEnemyPoints list through a read-only property.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RollingBall
{
    class SegmentInfo : MonoBehaviour
    {
        [SerializeField] private List<GameObject> stayEnemyPoints = new List<GameObject>();

        public List<GameObject> StayEnemyPoints => stayEnemyPoints;
    }
}
