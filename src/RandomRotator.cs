/*
 * Gives the object a random orientation once, when it starts.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
    void Start()
    {
        gameObject.transform.rotation = Random.rotation;
    }
}
