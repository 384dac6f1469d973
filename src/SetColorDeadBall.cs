/*
 * Once at Start, gives each child's renderer the saved skin material. Any exception, such as a
 * child with no renderer, ends the loop silently.
 */
using UnityEngine;

class SetColorDeadBall : MonoBehaviour
{

    private void Start()
    {
        int currentSkinIndex = PlayerPrefs.GetInt("CurrentPlayerSkin");

        try
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Transform child = gameObject.transform.GetChild(i);
                Renderer rend = child.GetComponent<Renderer>();
                rend.material = Resources.Load("Ball_" + currentSkinIndex) as Material;
            }
        }
        catch (System.Exception e)
        {
        }
    }
}
