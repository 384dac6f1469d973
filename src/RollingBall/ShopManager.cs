/*
 * On load, disables each shop button whose GameObject name matches a public field name of
 * EventType with a saved PlayerPrefs value of 0. Missing keys read as 0, so such buttons stay
 * locked until a nonzero value is saved under that name. Buttons with other names are left alone.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

namespace RollingBall
{
    class ShopManager : MonoBehaviour
    {
        [SerializeField] private Button[] buttons;

        private Dictionary<string, int> achievementValues = new Dictionary<string, int>();

        private void Awake()
        {
            FieldInfo[] allConstants = GetConstants(typeof(EventType));
            foreach (FieldInfo constant in allConstants)
            {
                achievementValues.Add(constant.Name, GetAchievementValue(constant.Name));
            }

            foreach (var element in achievementValues)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (element.Value == 0 && element.Key == buttons[i].name)
                    {
                        buttons[i].interactable = false;
                    }
                }
            }
        }

        FieldInfo[] GetConstants(System.Type type)
        {
            return type.GetFields();
        }

        int GetAchievementValue(string name)
        {
            return PlayerPrefs.GetInt(name);
        }
    }
}
