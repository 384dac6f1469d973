/*
 * Keeps the camera at an offset from a target, with its height held at five below its starting
 * height. Once the target drops more than 2 units below where it began, the camera follows it on
 * every axis.
 */
using UnityEngine;

namespace RollingBall
{
    public class CameraFollow : MonoBehaviour
    {
        [SerializeField] private Transform myTransform;
        private Transform target;
        [SerializeField] private Vector3 offset = new Vector3(5, 5, 5);

        private float startTargetPositionY;
        private Vector3 cameraStartPosition;

        private void Awake()
        {
            // The serialized myTransform names the target, and the field is then reused to cache
            // this camera's own transform.
            target = myTransform;
            myTransform = transform;
            startTargetPositionY = target.position.y;
            cameraStartPosition = transform.position;
        }

        private void Update()
        {
            if (target)
            {
                Vector3 targetPosAndOffset = target.position + offset;

                if (target.position.y + 2f > startTargetPositionY)
                {
                    myTransform.position =
                        new Vector3(targetPosAndOffset.x, cameraStartPosition.y - 5, targetPosAndOffset.z);
                }
                else
                {
                    myTransform.position = target.position + offset;
                }
            }
        }
    }
}
