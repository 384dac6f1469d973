/*
 * Counts game launches in PlayerPrefs and reports achievements tied to the launch count. OnEnable
 * registers an AchievementsManager before Start runs, so the check in Start reaches it. Pressing
 * Space wipes every saved key, which restarts the count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RollingBall
{
    class GameCounter: MonoBehaviour, IObservable, IEntity
    {
        private List<IObserver> observers = new List<IObserver>();

        private void Start()
        {
            // Start runs once each time the scene loads, so each load counts as one game.
            int currentGameCount = SaveGameSessionCounter();
            CheckCurrentCountGames(currentGameCount);
        }

        private void OnEnable()
        {
            AddObserver(new AchievementsManager());
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Clears every saved key, so the chosen skin and the shop unlock values reset as
                // well.
                PlayerPrefs.DeleteAll();
            }
        }

        void CheckCurrentCountGames(int count)
        {
            // Only exact counts match, so each achievement fires on the launch that reaches it:
            // the fifth, twenty-fifth, fiftieth or hundredth.
            switch (count)
            {
                case 5:
                    NotifyObservers(this, EventType.AchievementPlay5Times);
                    break;
                case 25:
                    NotifyObservers(this, EventType.AchievementPlay25Times);
                    break;
                case 50:
                    NotifyObservers(this, EventType.AchievementPlay50Times);
                    break;
                case 100:
                    NotifyObservers(this, EventType.AchievementPlay100Times);
                    break;
            }
        }

        int SaveGameSessionCounter()
        {
            // GetInt returns 0 for a missing key, so the first launch stores and returns 1.
            int gameCount = PlayerPrefs.GetInt("CountGames");
            int incGameCount = gameCount + 1;
            PlayerPrefs.SetInt("CountGames", incGameCount);
            return incGameCount;
        }
        
        public virtual void AddObserver(IObserver observer)
        {
            observers.Add(observer);
        }

        public virtual void NotifyObservers(IEntity entity, EventType @event)
        {
            if (observers != null)
            {
                foreach (var observer in observers)
                {
                    observer.OnNotify(entity, @event);
                }
            }
        }

        public virtual void RemoveObserver(IObserver observer)
        {
            observers.Remove(observer);
        }

        public void UpdateInfo()
        {
        }
    }
}
