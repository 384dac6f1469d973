/*
 * Remembers the parent it woke under as its pool. Return puts it back there and deactivates it.
 */
using UnityEngine;

namespace RollingBall.RollingBallPool
{
    class PoolObject : MonoBehaviour
    {
        private Transform pool;

        private void Awake()
        {
            pool = transform.parent;
        }

        public void Return()
        {
            transform.SetParent(pool);
            gameObject.SetActive(false);
        }
    }
}
