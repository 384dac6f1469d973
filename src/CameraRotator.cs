/*
 * Each frame with a target set, aims 4 units above it and orbits it about world up at speed
 * degrees per second.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private float speed;

    private void Update()
    {
        if (target)
        {
            transform.LookAt(target.position + new Vector3(0, 4, 0));
            transform.RotateAround(target.position, Vector3.up, Time.deltaTime * speed);
        }
    }
}
