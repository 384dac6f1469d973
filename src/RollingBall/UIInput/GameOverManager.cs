/*
 * Shows the game-over panel and final distance one second after the public static isGameOver flag
 * turns true, and offers a restart or a return to the main menu. Both of those paths play the
 * button sound, reset the static game-over and player-alive flags, return every pooled object and
 * set the "CanWatchAdv" preference before loading. The flags are reset there because static fields
 * keep their values across a scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using RollingBall.RollingBallPool;
using RollingBall.SoundSystem;
using System.Collections;

namespace RollingBall.UIInput
{
    sealed class GameOverManager : MonoBehaviour
    {
        public static bool isGameOver;

        [SerializeField] BallMovementWithTurns player;
        [SerializeField] Text finalScore;
        [SerializeField] GameObject pauseBtn;

        GameObject panelGameOver;

        void Awake()
        {
            // The game-over panel is expected to be this object's first child.
            panelGameOver = transform.GetChild(0).gameObject;
        }

        void Update()
        {
            if (isGameOver)
            {
                // Restart and GoToMainMenu are the only places here that clear this flag.
                StartCoroutine(WaitBeforeGameOver(1));
            }
        }

        public void Restart(string name)
        {
            SoundManager.PlaySoundUI("BtnSound");
            isGameOver = false;
            BallMovementWithTurns.isAlive = true;
            PoolManager.ReturnAllObjectsInAllPools();
            PlayerPrefs.SetInt("CanWatchAdv", 1);
            UIManager.Instance.LoadScene(name);
        }

        public void GoToMainMenu(string name)
        {
            SoundManager.PlaySoundUI("BtnSound");
            isGameOver = false;
            BallMovementWithTurns.isAlive = true;
            PlayerPrefs.SetInt("CanWatchAdv", 1);
            PoolManager.ReturnAllObjectsInAllPools();
            UIManager.Instance.LoadScene(name);
        }

        IEnumerator WaitBeforeGameOver(float delay)
        {
            // WaitForSeconds uses scaled time, so this delay does not pass while Time.timeScale is
            // 0.
            yield return new WaitForSeconds(delay);
            UIManager.Instance.ActiveGameObject(panelGameOver, true);
            UIManager.Instance.ActiveGameObject(pauseBtn, false);
            // The score shown is the player's travelled distance as plain text.
            finalScore.text = player.Distance.ToString();
        }
    }
}
