/*
 * Swaps a pause button for a pause panel and back, freezing scaled game time while the panel is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    [SerializeField] GameObject panelPause;
    [SerializeField] GameObject btnPause;

    public void PauseGame()
    {
        btnPause.SetActive(false);
        panelPause.SetActive(true);
        Time.timeScale = 0;
    }

    public void UnPauseGame()
    {
        panelPause.SetActive(false);
        btnPause.SetActive(true);
        // Sets the scale to exactly 1, not to any earlier scale.
        Time.timeScale = 1;
    }
}
