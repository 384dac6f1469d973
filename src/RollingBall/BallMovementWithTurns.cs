/*
 * Moves a rolling ball through its Rigidbody and reports its progress to observers. Update turns
 * touches into turn flags, and FixedUpdate turns those flags and the built-up forward speed into a
 * velocity. A coroutine started in Start adds one distance tick per second. Each tick and each
 * Enemy collision becomes an EventType sent to every registered observer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RollingBall.SoundSystem;
using UnityEngine;

namespace RollingBall
{
    public class BallMovementWithTurns : MonoBehaviour, IEntity, IObservable
    {
        /// <summary>
        /// Static, so one value is shared by every instance; while it is false, FixedUpdate leaves
        /// the Rigidbody velocity alone.
        /// </summary>
        public static bool isAlive = true;
        [Header("Movement")]
        [SerializeField] private float startAcceleration;
        [SerializeField] private float startAccelerationTime;
        [SerializeField] private float acceleration;
        [SerializeField] private float delayTimeForAccelerate ;
        /// <summary>
        /// Counts distance ticks; accelerateCounterByDistance counts the same ticks but goes back
        /// to zero each time acceleration is applied.
        /// </summary>
        private int distance;
        private int accelerateCounterByDistance;
        
        private Rigidbody rb;
        private Animator animator;

        private Vector3 speedRb;
        private float timerStartAcceleration;
        private Vector3 currentSpeed;
        private bool needTurn;
        private bool canJump ;
        private bool turnRight;
        private bool canTurn;
        private float turnModificator;
        /// <summary>
        /// Sideways turn strength. It resets to 0.6 when a touch ends and grows by turnSpeedInc
        /// each frame a finger is held, up to about 2.
        /// </summary>
        float turnPowerModificator = 0.6f;
        float turnSpeedInc = 0.02f;

        [Header("Observers")]
        [SerializeField] private List<GameObject> observerListInpector = new List<GameObject>();
        private List<IObserver> observers = new List<IObserver>();
        public float StartAcceleration
        {
            get => startAcceleration;
            set => startAcceleration = value;
        }

        public int Distance
        {
            get => distance;
            set => distance = value;
        }

        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
            animator = GetComponent<Animator>();
        }

        private void Start()
        {
            
            StartCoroutine(DistanceCalculator(1f));
            SoundManager.SetMusicVolume(0.2f);
            SoundManager.PlayMusic("BackgroundMusic");
        }

        private void Update()
        {
            CheckTouch();

        }

        void FixedUpdate()
        {
            if (isAlive == true)
            {
                // During the start phase, speedRb.z grows by StartAcceleration per second and all
                // of speedRb is added to currentSpeed each step. With StartAcceleration 10 and a
                // 0.02 s step, speedRb.z goes 0.2, 0.4, 0.6 while currentSpeed.z goes 0.2, 0.6,
                // 1.2.
                if (timerStartAcceleration < startAccelerationTime)
                {
                    speedRb.y = -5.81f;
                    speedRb.z += StartAcceleration * Time.fixedDeltaTime;
                    currentSpeed += speedRb;
                    timerStartAcceleration += Time.fixedDeltaTime;
                    canTurn = true;
                }
                else
                {
                    canTurn = true;
                    // After the start phase, forward velocity is currentSpeed.z times the fixed
                    // step. For example, 500 at 0.02 s gives 10.
                    speedRb = new Vector3(speedRb.x, speedRb.y, currentSpeed.z * Time.fixedDeltaTime);
                }
                
                // Every delayTimeForAccelerate ticks, currentSpeed.z gains a flat acceleration,
                // and this happens during the start phase too.
                if (accelerateCounterByDistance >= delayTimeForAccelerate)
                {
                    currentSpeed.z += acceleration;
                    accelerateCounterByDistance = 0;
                }

                if (needTurn == true && canTurn == true)
                {
                    // Sideways speed is the size of speedRb times the turn strength, signed by
                    // side. A magnitude of 10 at 0.6 gives x of 6 or -6, while z is kept.
                    turnModificator = turnRight ? 1 : -1;
                    float turnSpeed = turnModificator * speedRb.magnitude * turnPowerModificator;
                    rb.velocity = new Vector3(turnSpeed, -5.81f, speedRb.z);
                }
                else
                {
                    rb.velocity = speedRb;
                }
            }
        }

        private void OnEnable()
        {
            AddObserver(new BallLifeManager()); // Примусово додаю этот клас як спостерігачем
            AddObserver(new AchievementsManager()); // Примусово додаю этот клас як спостерігачем
            
            foreach (var element in observerListInpector)
            {
                AddObserver(element.GetComponent<IObserver>());
            }
        }

        void OnDisable()
        {
            observers.Clear();
        }

        void OnCollisionEnter(Collision collision)
        {
            // Reports BallDeath through UpdateInfo; isAlive is not changed here.
            if (collision.gameObject.tag == "Enemy")
            {
                UpdateInfo();
            }
        }

        /// <summary>
        /// The first touch ending, or more than one finger down, cancels the turn. A single
        /// stationary finger turns toward the screen half it rests on and adds 0.02 per frame, so
        /// from 0.6 the strength nears 2 after about 70 frames.
        /// </summary>
        private void CheckTouch()
        {
            float xMovement = 0f;
            float yMovement = 0f;

            /*Кееруванннняяяяяя*/
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.touchCount > 1)
            {
                needTurn = false;
                turnRight = false;
                turnPowerModificator = 0.6f;
            }

            if (Input.touchCount > 0 && Input.touchCount < 2)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Stationary && canTurn == true)
                {
                    needTurn = true;
                    turnRight = Input.GetTouch(0).position.x > Screen.width / 2 ? true : false;

                    if (turnPowerModificator < 2)
                    {
                        turnPowerModificator += turnSpeedInc;
                    }
                }
            }
        }

        private void GroundCheck()
        {
            float distance = 1f;
            Vector3 direction = new Vector3(0, -1);

            if (Physics.Raycast(transform.position, direction, out RaycastHit hit, distance))
            {
                canJump = true;
            }
            else
            {
                canJump = false;
            }
        }

        private IEnumerator DistanceCalculator(float delay)
        {
            while (true)
            {
                yield return new WaitForSeconds(delay);
                this.distance++;
                accelerateCounterByDistance++;
                NotifyObservers(this, EventType.DistanceMoved);
                CheckCurrentDistance(Distance);
            }
        }

        /// <summary>
        /// Only exact values match, so each milestone is announced once as distance rises by one
        /// per tick; setting Distance past a value skips it.
        /// </summary>
        void CheckCurrentDistance(int currentDistance)
        {
            switch (currentDistance)
            {
                case 50:
                    NotifyObservers(this, EventType.AchievementDistance50);
                    break;
                case 100:
                    NotifyObservers(this, EventType.AchievementDistance100);
                    break;
                case 200:
                    NotifyObservers(this, EventType.AchievementDistance200);
                    break;
                case 300:
                    NotifyObservers(this, EventType.AchievementDistance300);
                    break;
            }
        }

        public virtual void UpdateInfo()
        {
            NotifyObservers(this, EventType.BallDeath);
        }

        public virtual void AddObserver(IObserver observer)
        {
            observers.Add(observer);
        }

        public virtual void RemoveObserver(IObserver observer)
        {
            observers.Remove(observer);
        }

        /// <summary>
        /// Observers are called in the order they were registered, and a handler must not add or
        /// remove observers, since changing a List during foreach throws.
        /// </summary>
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
    }
}
