/*
 * Lets a shop button select skin buttonID: a click saves it as CurrentPlayerSkin and plays a UI
 * sound. Every frame, the button turns green if it holds the saved skin and otherwise goes back to
 * its original color.
 */
using UnityEngine;
using UnityEngine.UI;
using RollingBall.SoundSystem;

namespace RollingBall
{
    class SkinSetter : MonoBehaviour
    {
        [SerializeField] private int buttonID;

        private Button btn;
        private Image imgBtn;
        private Color startColor;

        private void Awake()
        {
            btn = GetComponent<Button>();
            imgBtn = GetComponent<Image>();
            // Read in Awake, before Update can recolor the button, so it holds the color the
            // button was given in the editor.
            startColor = imgBtn.color;
        }

        private void Start()
        {
            btn.onClick.AddListener(() =>
            {
                SetPlayerSkinFromShopSelect();
            });
        }

        private void Update()
        {
            CheckAndMarkCurrentSkin(buttonID);
        }

        void SetPlayerSkinFromShopSelect()
        {
            PlayerPrefs.SetInt("CurrentPlayerSkin", buttonID);
            SoundManager.PlaySoundUI("BtnSound");
        }

        void CheckAndMarkCurrentSkin(int id)
        {
            if (id == PlayerPrefs.GetInt("CurrentPlayerSkin"))
            {
                imgBtn.color = Color.green;
            }
            else
            {
                imgBtn.color = startColor;
            }
        }
    }
}
