/*
 * Keeps one pool per prefab, as children created in prefab order, so a pool's child index equals
 * its prefab's list index. Get reuses the first inactive object in that pool, or instantiates one
 * under it, and then activates it. The first instance survives scene loads and later copies
 * destroy themselves, so the static methods rely on that first Awake having run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RollingBall.RollingBallPool
{
    class PoolManager : MonoBehaviour
    {
        [SerializeField] private List<GameObject> prefabs = new List<GameObject>();

        private static PoolManager instance;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);

                foreach (var prefab in prefabs)
                {
                    new GameObject(prefab.name + "Pool").transform.SetParent(transform);
                }
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }
        }

        public static PoolObject Get(int index)
        {
            Transform pool = instance.transform.GetChild(index);
            PoolObject poolObject = null;

            for (int i = 0; i < pool.childCount && poolObject == null; i++)
            {
                if (!pool.GetChild(i).gameObject.activeSelf)
                {
                    poolObject = pool.GetChild(i).GetComponent<PoolObject>();
                }
            }

            if (poolObject == null)
            {
                poolObject = Instantiate(instance.prefabs[index], pool.position, Quaternion.identity, pool).GetComponent<PoolObject>();
            }

            poolObject.gameObject.SetActive(true);
            return poolObject;
        }

        public static void ReturnAllObjectsInAllPools()
        {
            foreach (var poolObject in instance.gameObject.GetComponentsInChildren<PoolObject>())
            {
                // GetComponentsInChildren leaves out inactive objects, so only the objects in use
                // are returned.
                poolObject.Return();
            }
        }
    }
}
