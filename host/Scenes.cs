/*
 * Builds in code what a Unity project would keep in its settings and assets: the Level layer, the
 * app identifier, nine ball materials, two audio clips and the DeadBall prefab. It then registers
 * MainMenu and GameLevel as scene builders. Each builder makes objects with Make, adds components
 * and fills their private fields through Engine.Set, as the Inspector would. Prefabs are build
 * functions handed to Engine.Prefab, and Instantiate calls them for each copy. The order of the
 * pool prefabs fixes the indexes that LevelEventCreator and EnemyEventGenerator ask PoolManager
 * for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RollingBall.RollingBallPool;
using RollingBall.UIInput;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RollingBall.Host
{
    // Unity's part: the project settings, assets, prefabs and the two scenes, built in code and wired as the Inspector would.
    static class Scenes
    {
        public static void Register()
        {
            // Layer 8 is named here so that the layer number Track gives each track piece can be
            // looked up by the name Level.
            Engine.Layers["Level"] = 8;
            Application.identifier = "com.rollingball.game";
            for (int i = 0; i < 9; i++)
            {
                // Makes nine materials, Ball_0 to Ball_8. Red rises and green falls in steps of
                // 1/8, so Ball_4 is (0.5, 0.5, 0.5).
                Engine.Assets["Ball_" + i] = new Material { name = "Ball_" + i, color = new Color(i / 8f, 1 - i / 8f, 0.5f) };
            }

            Engine.Assets["BackgroundMusic"] = new AudioClip { name = "BackgroundMusic" };
            Engine.Assets["BtnSound"] = new AudioClip { name = "BtnSound" };
            // Stored under the name that BallLifeManager loads. The function builds a fresh copy
            // each time the prefab is instantiated.
            Engine.Assets["DeadBall"] = Engine.Prefab("DeadBall", () =>
            {
                GameObject deadBall = Make("DeadBall");
                deadBall.AddComponent<SetColorDeadBall>();
                for (int i = 0; i < 4; i++)
                {
                    // Pieces sit at x 0, 0.3, 0.6 and 0.9 from the root, so they move with it when
                    // Instantiate places it.
                    Make("Piece", deadBall.transform, i * 0.3f).AddComponent<Renderer>();
                }

                return deadBall;
            });
            // Each scene is an action that Engine.Frame runs inside Engine.Build, after removing
            // the root objects that are not kept across loads.
            Engine.Scenes["MainMenu"] = MainMenu;
            Engine.Scenes["GameLevel"] = GameLevel;
        }

        /// <summary>
        /// Sets the parent before the position, so x, y and z are world coordinates even for a
        /// child.
        /// </summary>
        private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent);
            gameObject.transform.position = new Vector3(x, y, z);
            return gameObject;
        }

        private static Button MakeButton(string name, Transform parent, UnityAction onClick = null)
        {
            GameObject gameObject = Make(name, parent);
            gameObject.AddComponent<Image>();
            Button button = gameObject.AddComponent<Button>();
            button.onClick.AddListener(onClick);
            return button;
        }

        private static GameObject MainCamera(float y, float z)
        {
            GameObject camera = Make("Main Camera", null, 0, y, z);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            return camera;
        }

        private static GameObject Track(string name)
        {
            GameObject track = Make(name, null, 0, -0.5f);
            track.layer = 8;
            track.AddComponent<Collider>().size = new Vector3(8, 1, 20);
            return track;
        }

        private static void MainMenu()
        {
            GameObject ball = Make("Ball");
            ball.AddComponent<Renderer>();
            ball.AddComponent<LoadPlayerSkin>();
            ball.AddComponent<RandomRotator>();
            // Set writes private serialized fields by reflection and returns the component, so the
            // calls chain like Inspector values.
            MainCamera(3, -10).AddComponent<CameraRotator>().Set("target", ball.transform).Set("speed", 20f);
            Make("ScreenShot").AddComponent<ScreenShot>();

            Transform canvas = Make("Canvas").transform;
            foreach (string name in new[] { "Play", "NoADS", "ShopAndAchievements", "Help", "LinkToGooglePlay", "Exit" })
            {
                MakeButton(name, canvas);
            }

            // The Records button's only listener is the LeaderBoard method of the ShowLeaderBoard
            // component.
            MakeButton("Records", canvas, Make("LeaderBoard").AddComponent<ShowLeaderBoard>().LeaderBoard);
            GameObject help = Make("HelpPanel", canvas);
            MakeButton("CloseHelp", help.transform).gameObject.AddComponent<UIPanelCloser>();
            // The panel is hidden only after it is filled. When Engine.Build then refreshes the
            // new objects, the close button under it gets no Awake or OnEnable until the panel is
            // shown.
            help.SetActive(false);

            GameObject shop = Make("ShopPanel", canvas);
            // Skips the first two EventType names and puts Default first, giving nine skins with
            // ids 0 to 8. Default is 0, AchievementDistance50 is 1 and AchievementPlay100Times is
            // 8, as many skins as there are Ball_ materials.
            Button[] skinButtons = Enum.GetNames(typeof(EventType)).Skip(2).Prepend("Default")
                .Select((skin, id) => MakeButton(skin, shop.transform).gameObject.AddComponent<SkinSetter>().Set("buttonID", id).GetComponent<Button>()).ToArray();

            shop.AddComponent<ShopManager>().Set("buttons", skinButtons);
            MakeButton("CloseShop", shop.transform).gameObject.AddComponent<UIPanelCloser>();
            shop.SetActive(false);
            Make("UIManager").AddComponent<UIManager>().Set("canvas", canvas.gameObject).Set("helpPanel", help).Set("achievementPanel", shop);
        }

        private static void GameLevel()
        {
            Track("Start");
            GameObject ball = Make("Ball");
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<Animator>();
            ball.AddComponent<Collider>();
            ball.AddComponent<Renderer>();
            ball.AddComponent<TrailRenderer>();
            BallMovementWithTurns player = ball.AddComponent<BallMovementWithTurns>()
                .Set("startAcceleration", 5f).Set("startAccelerationTime", 2f).Set("acceleration", 25f).Set("delayTimeForAccelerate", 10f);
            ball.AddComponent<LoadPlayerSkin>();
            ball.AddComponent<SetColorTrail>();

            GameObject camera = MainCamera(10, -8);
            camera.transform.LookAt(new Vector3(0, 0, 2));
            camera.AddComponent<CameraFollow>().Set("myTransform", ball.transform).Set("offset", new Vector3(0, 5, -8));

            string[] ranges = { "Easy", "Medium", "Hard" };
            // The list order fixes the pool indexes. Segment is 0, the index LevelEventCreator's
            // unset segmentPoolIndex picks, and the Easy, Medium and Hard enemies are 1 to 3.
            var prefabs = new List<GameObject>
            {
                Engine.Prefab("Segment", () =>
                {
                    GameObject segment = Track("Segment");
                    segment.AddComponent<PoolObject>();
                    // Places three points around the segment's origin, at x -3, 0 and 3 and z -6,
                    // 0 and 6.
                    var points = Enumerable.Range(-1, 3).Select(i => Make("Point", segment.transform, 3 * i, 0, 6 * i)).ToList();
                    segment.AddComponent<SegmentInfo>().Set("stayEnemyPoints", points);
                    return segment;
                })
            };
            prefabs.AddRange(ranges.Select((range, i) => Engine.Prefab(range + "Enemy", () =>
            {
                GameObject enemy = Make(range + "Enemy");
                enemy.tag = "Enemy";
                // i runs 0, 1, 2, so Easy, Medium and Hard get cubes of side 1, 1.5 and 2. Their
                // push forces range 0.1 to 0.2, 0.2 to 0.4 and 0.3 to 0.6.
                enemy.AddComponent<Collider>().size = new Vector3(1, 1, 1) * (1 + i / 2f);
                enemy.AddComponent<Rigidbody>();
                enemy.AddComponent<PoolObject>();
                enemy.AddComponent<PushEnemy>().Set("minForce", 0.1f * (i + 1)).Set("maxForce", 0.2f * (i + 1));
                return enemy;
            })));
            Make("PoolManager").AddComponent<PoolManager>().Set("prefabs", prefabs);
            // Track starts at z 20. With the ball at z 0, the first Update lays segments at z 20,
            // 40 and 60, then stops because the next one, at 80, is not below 4 lengths ahead.
            Make("Level", null, 0, -0.5f, 20).AddComponent<LevelEventCreator>().Set("player", ball.transform).Set("segmentLength", 20f).Set("segmentsAhead", 4);
            EnemyEventGenerator enemies = Make("Enemies").AddComponent<EnemyEventGenerator>()
                .Set("playerDistanceCounter", ball).Set("chanceForSpawnEnemy", 0.3f).Set("distancePointForMedium", 30f).Set("distancePointForHard", 60f);
            for (int i = 0; i < 3; i++)
            {
                // Each difficulty draws from a single pool, with its min and max index both set to
                // i + 1 to match the prefab order.
                enemies.Set($"minIndex{ranges[i]}EnemyInPool", i + 1).Set($"maxIndex{ranges[i]}EnemyInPool", i + 1);
            }

            Make("GameCounter").AddComponent<GameCounter>();
            Make("Blast").AddComponent<Touch>().Set("force", 10f).Set("radius", 6f);
            foreach (float x in new[] { -2f, 2f })
            {
                GameObject box = Make("Box", null, x);
                box.tag = "Box";
                box.AddComponent<Collider>();
                box.AddComponent<Rigidbody>();
            }

            Make("UIManager").AddComponent<UIManager>();
            Pause pause = Make("Pause").AddComponent<Pause>();
            GameObject pauseButton = MakeButton("PauseButton", null, pause.PauseGame).gameObject;
            GameOverManager gameOver = Make("GameOver").AddComponent<GameOverManager>();
            GameObject gameOverPanel = Make("GameOverPanel", gameOver.transform);
            Text finalScore = Make("FinalScore", gameOverPanel.transform).AddComponent<Text>();
            MakeButton("Restart", gameOverPanel.transform, () => gameOver.Restart("GameLevel"));
            MakeButton("Menu", gameOverPanel.transform, () => gameOver.GoToMainMenu("MainMenu"));
            gameOverPanel.SetActive(false);
            gameOver.Set("player", player).Set("finalScore", finalScore).Set("pauseBtn", pauseButton);

            GameObject pausePanel = Make("PausePanel");
            MakeButton("Resume", pausePanel.transform, pause.UnPauseGame);
            // Listeners run in the order they were added, so this button unpauses before it leaves
            // for the main menu.
            MakeButton("Menu", pausePanel.transform, pause.UnPauseGame).onClick.AddListener(() => gameOver.GoToMainMenu("MainMenu"));
            pausePanel.SetActive(false);
            pause.Set("panelPause", pausePanel).Set("btnPause", pauseButton);
        }
    }
}
