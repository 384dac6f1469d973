using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RollingBall.RollingBallPool;
using RollingBall.SoundSystem;
using RollingBall.UIInput;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RollingBall.Tests
{
    public class GameTypesTests
    {
        public GameTypesTests()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            BallMovementWithTurns.isAlive = true;
            GameOverManager.isGameOver = false;
        }

        internal static string Output(Action action)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }

            return output.ToString();
        }

        private static void Load(Action build)
        {
            Engine.Scenes["Test"] = build;
            SceneManager.LoadScene("Test");
            Engine.Frame();
        }

        private static GameObject SegmentPrefab() => Engine.Prefab("Segment", () =>
        {
            var segment = new GameObject("Segment");
            segment.AddComponent<SegmentInfo>();
            segment.AddComponent<PoolObject>();
            return segment;
        });

        [Fact]
        public void AchievementsManagerRecordsAchievementsOnly()
        {
            var achievements = new AchievementsManager();

            achievements.OnNotify(null, EventType.AchievementDistance100);
            achievements.OnNotify(null, EventType.DistanceMoved);
            achievements.OnNotify(null, EventType.BallDeath);

            Assert.Equal(1, PlayerPrefs.GetInt("AchievementDistance100"));
            Assert.Equal(0, PlayerPrefs.GetInt("DistanceMoved"));
            Assert.Equal(0, PlayerPrefs.GetInt("BallDeath"));
        }

        [Fact]
        public void BallDeathSetsFlagsLeavesDeadBallAndRemovesBallAtFrameEnd()
        {
            Engine.Assets["DeadBall"] = Engine.Prefab("DeadBall", () => new GameObject("DeadBall"));
            BallMovementWithTurns ball = null;
            Load(() =>
            {
                ball = new GameObject("Ball").AddComponent<BallMovementWithTurns>();
                ball.transform.position = new Vector3(1, 0, 7);
            });

            ball.UpdateInfo();

            Assert.False(BallMovementWithTurns.isAlive);
            Assert.True(GameOverManager.isGameOver);
            Assert.Equal(7, Engine.Objects.Single(o => o.name == "DeadBall").transform.position.z);
            Assert.True(ball);
            Engine.Frame();
            Assert.False(ball);
        }

        [Fact]
        public void PoolHandsOutFreeObjectsMakesNewOnesAndTakesAllBack()
        {
            Load(() => new GameObject("Pools").AddComponent<PoolManager>().Set("prefabs", new List<GameObject> { SegmentPrefab() }));

            PoolObject first = PoolManager.Get(0);
            PoolObject second = PoolManager.Get(0);
            first.Return();
            PoolObject third = PoolManager.Get(0);
            PoolManager.ReturnAllObjectsInAllPools();

            Assert.NotSame(first, second);
            Assert.Same(first, third);
            Assert.False(first.gameObject.activeSelf);
            Assert.False(second.gameObject.activeSelf);
        }

        [Fact]
        public void LevelLaysSegmentsAheadAndReturnsThoseBehind()
        {
            var spawned = new List<float>();
            var destroyed = new List<(float, bool)>();
            Action<SegmentInfo> onSpawn = s => spawned.Add(s.transform.position.z);
            Action<SegmentInfo> onDestroy = s => destroyed.Add((s.transform.position.z, s.gameObject.activeSelf));
            Transform player = null;
            LevelEventCreator.OnEnemySpawn += onSpawn;
            LevelEventCreator.OnEnemyDestroy += onDestroy;
            try
            {
                Load(() =>
                {
                    player = new GameObject("Ball").transform;
                    new GameObject("Pools").AddComponent<PoolManager>().Set("prefabs", new List<GameObject> { SegmentPrefab() });
                    new GameObject("Level").AddComponent<LevelEventCreator>().Set("player", player).Set("segmentLength", 10f).Set("segmentsAhead", 3);
                });
                Engine.Frame();
                Assert.Equal(new[] { 0f, 10f, 20f }, spawned);

                player.position = new Vector3(0, 0, 25);
                Engine.Frame();
            }
            finally
            {
                LevelEventCreator.OnEnemySpawn -= onSpawn;
                LevelEventCreator.OnEnemyDestroy -= onDestroy;
            }

            Assert.Equal(new[] { 0f, 10f, 20f, 30f, 40f, 50f }, spawned);
            Assert.Equal(new[] { (0f, true), (10f, true) }, destroyed);
            Assert.Equal(4, Engine.Objects.Count(o => o.name == "Segment"));
        }

        [Fact]
        public void MusicPlaysLoopedAtTheSetVolume()
        {
            Engine.Assets["BackgroundMusic"] = new AudioClip { name = "BackgroundMusic" };

            string output = Output(() =>
            {
                SoundManager.SetMusicVolume(0.2f);
                SoundManager.PlayMusic("BackgroundMusic");
            });

            Assert.Contains("Speaker plays BackgroundMusic, looped at volume 0.2", output);
        }
    }
}
