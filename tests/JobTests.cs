/*
 * Plays the game end to end under xUnit by feeding text commands such as click, run, touch, tap,
 * key and release to Program.Do. The test then checks scene objects, component state, PlayerPrefs
 * or printed text. Each test starts from a reset Engine, empty PlayerPrefs and reset static flags,
 * and then Program.Start. All console output goes into one StringWriter, which Do clears, so each
 * batch of commands returns only what it printed. Play clicks a start button, then calls Set on
 * the Enemies object's EnemyEventGenerator with a chanceForSpawnEnemy value before the test's own
 * run commands; tests pass 0 or 1.
 */
using System;
using System.IO;
using System.Linq;
using RollingBall.Host;
using RollingBall.UIInput;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RollingBall.Tests
{
    // One test a job of the game, played through host/'s scenes as a player would, then the rules under them.
    public class JobTests
    {
        /// <summary>
        /// Capture buffer for Console output, shared by the constructor and Do for the whole test.
        /// </summary>
        private readonly StringWriter output = new StringWriter();

        /// <summary>
        /// xUnit builds a fresh instance for every test, so this runs before each one. Console is
        /// redirected before Program.Start so startup output is captured. isAlive and isGameOver
        /// are static and outlive the previous test, which may have killed the ball or ended the
        /// game, so they are set back explicitly.
        /// </summary>
        public JobTests()
        {
            Console.SetOut(output);
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            BallMovementWithTurns.isAlive = true;
            GameOverManager.isGameOver = false;
            Program.Start();
        }

        /// <summary>
        /// Gives the first object in Engine.Objects with that name, or null; several tests assert
        /// null to show an object was destroyed or a panel closed.
        /// </summary>
        private static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

        private static int Count(string name) => Engine.Objects.Count(o => o.name == name);

        /// <summary>
        /// Clears the buffer first, runs each line in order through Program.Do, and returns only
        /// the text those lines printed.
        /// </summary>
        private string Do(params string[] lines)
        {
            output.GetStringBuilder().Clear();
            Array.ForEach(lines, Program.Do);
            return output.ToString();
        }

        /// <summary>
        /// The button defaults to Play; the Restart test passes "Restart". The ball is looked up
        /// after the click, since the run's scene holds the Ball.
        /// </summary>
        private BallMovementWithTurns Play(float chanceForSpawnEnemy, string button = "Play")
        {
            Do("click " + button);
            Find("Enemies").GetComponent<EnemyEventGenerator>().Set("chanceForSpawnEnemy", chanceForSpawnEnemy);
            return Find("Ball").GetComponent<BallMovementWithTurns>();
        }

        [Fact]
        public void MenuOrbitsTheBallInTheChosenSkin()
        {
            // Skin 3 should load the material named Ball_3 from Resources.
            PlayerPrefs.SetInt("CurrentPlayerSkin", 3);
            Do("run 1");
            Assert.Same(Resources.Load("Ball_3"), Find("Ball").GetComponent<Renderer>().material);
            Assert.NotEqual(Quaternion.identity, Find("Ball").transform.rotation);
            // After one second of the menu's orbit, the camera has swung past x = -3.
            Assert.True(Find("Main Camera").transform.position.x < -3);
        }

        [Fact]
        public void MenuButtonsOpenAndClosePanelsLinkPlayAndQuit()
        {
            Assert.Contains("Speaker plays BtnSound", Do("click Help"));
            Assert.NotNull(Find("HelpPanel"));
            Do("click CloseHelp", "click ShopAndAchievements");
            Assert.Null(Find("HelpPanel"));
            Assert.NotNull(Find("ShopPanel"));
            Assert.Contains("Opens market://details?id=com.rollingball.game", Do("click LinkToGooglePlay"));
            Do("click Exit");
            Assert.True(Engine.Quit);
            // Quit is cleared so the Escape key is shown to quit on its own, not by the earlier
            // Exit click.
            Engine.Quit = false;
            Do("key Escape");
            Assert.True(Engine.Quit);
        }

        [Fact]
        public void ShopSelectsOnlyTheSkinsOfWonAchievements()
        {
            // Only the 50 achievement is won, so clicking the 100 button leaves skin 0, while
            // clicking the 50 button selects skin 1 and turns it green.
            PlayerPrefs.SetInt("AchievementDistance50", 1);
            Do("click ShopAndAchievements", "click AchievementDistance100");
            Assert.Equal(0, PlayerPrefs.GetInt("CurrentPlayerSkin"));
            Assert.Contains("Speaker plays BtnSound", Do("click AchievementDistance50"));
            Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayerSkin"));
            Assert.Equal(Color.green, Find("AchievementDistance50").GetComponent<Image>().color);
        }

        [Fact]
        public void BallTrailAndDeadBallTakeTheChosenSkin()
        {
            PlayerPrefs.SetInt("CurrentPlayerSkin", 2);
            GameObject ball = Play(1).gameObject;
            Do("run 1");
            var skin = (Material)Resources.Load("Ball_2");
            Assert.Same(skin, ball.GetComponent<Renderer>().material);
            Assert.Equal(skin.color, ball.GetComponent<TrailRenderer>().material.color);
            Do("run 3");
            // With spawn chance 1, the ball has hit an enemy by 4 seconds in, and the dead ball is
            // four Piece objects sharing the skin material.
            Assert.Equal(4, Engine.Objects.Count(o => o.name == "Piece" && o.GetComponent<Renderer>().material == skin));
        }

        [Fact]
        public void BallRunsCountsDistanceSpeedsUpWithMusicAndCamera()
        {
            BallMovementWithTurns ball = Play(0);
            Rigidbody body = ball.GetComponent<Rigidbody>();
            Assert.Contains("Speaker plays BackgroundMusic, looped at volume 0.2", Do("run 3.5"));
            float speed = body.velocity.z;
            // After 3.5 seconds of running, Distance reads 3, and the camera sits 8 units behind
            // the ball on z (to 3 decimals).
            Assert.Equal(3, ball.Distance);
            Assert.Equal(ball.transform.position.z - 8, Find("Main Camera").transform.position.z, 3);
            Do("run 8");
            Assert.True(body.velocity.z > speed);
        }

        [Fact]
        public void FingerTurnsHarderTheLongerItIsHeldAndLiftingOrASecondFingerStraightens()
        {
            Rigidbody body = Play(0).GetComponent<Rigidbody>();
            // A touch at x 900 turns toward positive x, and 0.5 seconds more of holding turns
            // harder. Lifting the finger straightens, a touch at x 100 turns negative, and a
            // second finger straightens again.
            Do("run 2", "touch 900 500", "run 0.1");
            float early = body.velocity.x;
            Do("run 0.5");
            Assert.True(body.velocity.x > early && early > 0);
            Do("release", "run 0.1");
            Assert.Equal(0, body.velocity.x);
            Do("touch 100 500", "run 0.1");
            Assert.True(body.velocity.x < 0);
            Do("touch 900 500", "run 0.1");
            Assert.Equal(0, body.velocity.x);
        }

        [Fact]
        public void TrackIsLaidAheadWithEnemiesHarderByDistanceAndTakenAwayBehindWithThem()
        {
            BallMovementWithTurns ball = Play(1);
            Do("run 0.1");
            // At the start there are 4 segments carrying 12 EasyEnemy, all moving. At z 45 with
            // Distance 45, a fifth segment is laid, EasyEnemy drop to 9 and 6 MediumEnemy appear.
            // At Distance 61, EasyEnemy fall to 6 and 3 HardEnemy appear.
            Assert.Equal(4, Count("Segment"));
            Assert.Equal(12, Count("EasyEnemy"));
            Assert.All(Engine.Objects.Where(o => o.name == "EasyEnemy"), e => Assert.NotEqual(0, e.GetComponent<Rigidbody>().velocity.magnitude));
            ball.Distance = 45;
            ball.transform.position = new Vector3(0, 0, 45);
            Do("run 0.1");
            Assert.Equal(5, Count("Segment"));
            Assert.Equal(9, Count("EasyEnemy"));
            Assert.Equal(6, Count("MediumEnemy"));
            ball.Distance = 61;
            ball.transform.position = new Vector3(0, 0, 65);
            Do("run 0.1");
            Assert.Equal(6, Count("EasyEnemy"));
            Assert.Equal(3, Count("HardEnemy"));
        }

        [Fact]
        public void HittingAnEnemyShowsTheScoreAndRestartClearsThePools()
        {
            BallMovementWithTurns ball = Play(1);
            Do("run 3.5");
            Assert.Null(Find("Ball"));
            Assert.False(BallMovementWithTurns.isAlive);
            Do("run 1.1");
            // After the hit plus 1.1 seconds, the game-over screen shows the ball's final
            // Distance, and the pause button is gone.
            Assert.Equal(ball.Distance.ToString(), Find("FinalScore").GetComponent<Text>().text);
            Assert.Null(Find("PauseButton"));
            Play(1, "Restart");
            Assert.True(BallMovementWithTurns.isAlive);
            Assert.False(GameOverManager.isGameOver);
            // Right after Restart and before any time runs, no EasyEnemy or Segment objects are
            // left over from the old run.
            Assert.Equal(0, Count("EasyEnemy") + Count("Segment"));
            Do("run 4.6", "click Menu");
            Assert.True(BallMovementWithTurns.isAlive);
            Assert.False(GameOverManager.isGameOver);
            Assert.Equal(0, Count("Segment"));
            // Going back to the menu returns all 4 segments to SegmentPool as its children.
            Assert.Equal(4, Find("SegmentPool").transform.childCount);
        }

        [Fact]
        public void DistancesAndGamesWinAchievementsThatOpenSkinsUntilSpaceClearsThem()
        {
            // CountGames 4 makes this the fifth game, and Distance 199 reaches 200 within 1.1
            // seconds, winning both achievements; DistanceMoved is back to 0.
            PlayerPrefs.SetInt("CountGames", 4);
            BallMovementWithTurns ball = Play(0);
            ball.Distance = 199;
            Do("run 1.1");
            Assert.Equal(1, PlayerPrefs.GetInt("AchievementPlay5Times"));
            Assert.Equal(1, PlayerPrefs.GetInt("AchievementDistance200"));
            Assert.Equal(0, PlayerPrefs.GetInt("DistanceMoved"));
            Do("click PauseButton", "click Menu", "click ShopAndAchievements");
            Assert.True(Find("AchievementDistance200").GetComponent<Button>().interactable);
            Assert.False(Find("AchievementDistance100").GetComponent<Button>().interactable);
            // Space pressed during a run clears the won distance achievement again.
            Do("click Play", "key Space");
            Assert.Equal(0, PlayerPrefs.GetInt("AchievementDistance200"));
        }

        [Fact]
        public void PauseStopsTimeUntilResumed()
        {
            BallMovementWithTurns ball = Play(0);
            Do("run 1", "click PauseButton");
            float z = ball.transform.position.z;
            Do("run 1");
            // While paused, one second of run leaves the ball's z unchanged.
            Assert.Equal(z, ball.transform.position.z);
            Assert.NotNull(Find("PausePanel"));
            Do("click Resume", "run 0.5");
            Assert.True(ball.transform.position.z > z);
        }

        [Fact]
        public void TapOnTheTrackBlastsNearBoxesAway()
        {
            Play(0);
            Rigidbody[] boxes = Engine.Objects.Where(o => o.name == "Box").Select(o => o.GetComponent<Rigidbody>()).ToArray();
            // A tap at (540, 1900) leaves the boxes still. A tap at (540, 960) pushes box 0 toward
            // negative x and box 1 toward positive x.
            Do("tap 540 1900", "run 0.1");
            Assert.Equal(0, boxes[1].velocity.x);
            Do("tap 540 960", "run 0.1");
            Assert.True(boxes[0].velocity.x < 0);
            Assert.True(boxes[1].velocity.x > 0);
        }

        [Fact]
        public void SpaceInTheMenuSavesAScreenshot()
        {
            // Old screenshots are deleted first so Assert.Single counts only the file this Space
            // press writes.
            Array.ForEach(Directory.GetFiles(".", "Background_*.png"), File.Delete);
            Assert.Contains("Screen is done", Do("key Space"));
            Assert.Single(Directory.GetFiles(".", "Background_*.png"));
        }

        [Fact]
        public void RecordsShowsTheLeaderboardOfTheSignedInPlayer()
        {
            Assert.Contains("Google Play Games shows the leaderboard YOUR_LEADERBOARD_ID", Do("click Records"));
        }
    }
}
