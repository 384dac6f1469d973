/*
 * Acts as a singleton for menu buttons, scene loading and showing or hiding objects. Awake keeps
 * the first instance, destroys later duplicates and collects every Button under the canvas. Start
 * gives each button a pointer-down listener that plays the button sound and dispatches on the
 * object's name against ConstantNamesButtons. Other scripts reach LoadScene and ActiveGameObject
 * through Instance, so some UIManager must have run Awake first. The Escape key quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using RollingBall.SoundSystem;

namespace RollingBall.UIInput
{
    class UIManager : MonoBehaviour
    {
        [SerializeField] GameObject canvas;
        [SerializeField] GameObject helpPanel;
        [SerializeField] GameObject achievementPanel;

        Button[] buttons;
        /// <summary>
        /// It is static so that other components can reach it through Instance, and it stays null
        /// until some UIManager's Awake has run.
        /// </summary>
        static UIManager instance;

        void Awake()
        {
            if (instance ==  null)
            {
                instance = this;
            }
            else if(instance != this)
            {
                Destroy(gameObject);
            }

            if (canvas != null)
            {
                // The buttons are collected once, so buttons added under the canvas later get no
                // listener.
                buttons = canvas.GetComponentsInChildren<Button>();
            }
        }

        public static UIManager Instance
        {
            get { return instance; }
        }

        void Start()
        {
            if (buttons != null)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    EventTrigger currentTrigger = buttons[i].gameObject.GetEventTrigger();
                    // PointerDown fires on press rather than release. Because AddEventListener
                    // reuses entries, this listener joins any pointer-down entry already set up on
                    // the button.
                    currentTrigger.AddEventListener(EventTriggerType.PointerDown, ButtonManage);
                }
            }            
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // On Android the hardware back button reports as Escape, so pressing back also
                // quits.
                Application.Quit();
            }
        }

        void ButtonManage(BaseEventData eventData)
        {
            SoundManager.PlaySoundUI("BtnSound");

            // Names with no case here, such as Records or CloseShop, only play the sound, and
            // NoADS also does nothing further.
            switch (eventData.selectedObject.name)
            {
                case ConstantNamesButtons.play: LoadScene("GameLevel"); break;
                case ConstantNamesButtons.noAds: break;
                case ConstantNamesButtons.help: 
                    {
                        Debug.Log("Панель помощи");
                        helpPanel.SetActive(true);
                        break;
                    }
                case ConstantNamesButtons.shopAndAchievements: 
                    {
                        Debug.Log("Открываем магазин");
                        achievementPanel.SetActive(true);
                        break;
                    }
                case ConstantNamesButtons.linkToGooglePlay: 
                    {
                        Application.OpenURL("market://details?id=" + Application.identifier);
                        break;
                    }
                case ConstantNamesButtons.exit: Application.Quit(); break;
            }
        }

        public void LoadScene(string scene)
        {            
            SceneManager.LoadScene(scene);
        }

        /// <summary>
        /// Behaves the same as obj.SetActive(needSwitch).
        /// </summary>
        public void ActiveGameObject(GameObject obj, bool needSwitch)
        {
            if (needSwitch)
            {
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }       

    }
}
