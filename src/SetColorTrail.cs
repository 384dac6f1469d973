/*
 * Every frame, copies this object's material color onto its TrailRenderer's material, so the trail
 * follows skin changes on the same renderer.
 */
using UnityEngine;
class SetColorTrail : MonoBehaviour
{
    Renderer rend;
    Color trailColor;
    Color playerColor;
    TrailRenderer trail;
    bool needChange = true;

    private void Awake()
    {
        rend = gameObject.GetComponent<Renderer>();
        trail = GetComponent<TrailRenderer>();
    }

    private void Update()
    {
        if (needChange)
        {
            playerColor = rend.material.color;
            trail.material.color = playerColor;
        }
    }
}
