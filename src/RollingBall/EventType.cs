/*
 * Names the events observers receive. The values starting with Achievement also serve as
 * PlayerPrefs keys in AchievementsManager.
 */
namespace RollingBall
{
    public enum EventType
    {
        BallDeath,
        DistanceMoved,
        AchievementDistance50,
        AchievementDistance100,
        AchievementDistance200,
        AchievementDistance300,
        AchievementPlay5Times,
        AchievementPlay25Times,
        AchievementPlay50Times,
        AchievementPlay100Times
    }
}
