/*
 * Gives this object's renderer the saved skin material Ball_ plus the index, reloading it every
 * frame so a choice made in the shop shows at once.
 */
using System;
using UnityEngine;

namespace RollingBall
{
    class LoadPlayerSkin : MonoBehaviour
    {
        Renderer rend;

        private void Awake()
        {
            rend = GetComponent<Renderer>();
        }

        private void Start()
        {
            LoadSkin();
        }

        private void Update()
        {
            LoadSkin();
        }

        void LoadSkin()
        {
            int currentSkinIndex = PlayerPrefs.GetInt("CurrentPlayerSkin");

            try
            {
                rend.material = Resources.Load("Ball_" + currentSkinIndex) as Material;
            }
            catch (Exception e)
            {
                // Falls back to the Ball_0 material if assigning the chosen material throws.
                rend.material = Resources.Load("Ball_" + 0) as Material;
            }
        }
    }
}
