/*
 * Records each event whose name starts with Achievement as an int 1 in PlayerPrefs under that
 * name.
 */
using UnityEngine;

namespace RollingBall
{
    class AchievementsManager : IObserver
    {
        public void OnNotify(IEntity entity, EventType @event)
        {
            string name = @event.ToString();

            if (name.StartsWith("Achievement"))
            {
                PlayerPrefs.SetInt(name, 1);
            }
        }
    }
}
