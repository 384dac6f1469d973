/*
 * Launches an enemy body in a random horizontal direction, with a random speed and a random
 * orientation, when it starts.
 */
using UnityEngine;

namespace RollingBall
{
    class PushEnemy : MonoBehaviour
    {
        [SerializeField] float minForce;
        [SerializeField] float maxForce;

        Rigidbody rb;

        void Awake()
        {
            rb = GetComponent<Rigidbody>();
        }

        void Start()
        {
            float speed = Random.Range(minForce, maxForce);
            rb.rotation = Random.rotation;
            // X and Z are each drawn from [-1, 1] without normalising, so the actual speed ranges
            // from near 0 up to about 1.41 times the drawn speed.
            rb.velocity = RandomVector(-1, 1) * speed;
        }

        Vector3 RandomVector(float min, float max)
        {
            var x = Random.Range(min, max);
            var y = Random.Range(min, max);
            return new Vector3(x, 0, y);
        }       
    }
}
