/*
 * Runs in edit mode too; pressing Space saves a screenshot named Background_ plus a random number
 * from 0 to 99999.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenShot : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Log("Screen is done");
            ScreenCapture.CaptureScreenshot("Background_" + Random.Range(0, 100000) + ".png");
        }
    }
}
