/*
 * Signs in to Google Play Games on Start and opens its leaderboard on request. If the player is
 * not yet authenticated, Start builds a default configuration, activates the platform as
 * Social.Active and then authenticates, with onSign logging the result.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class ShowLeaderBoard : MonoBehaviour
{
    public void Start()
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            // Create client configuration
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .Build();
            // Enable debug logging (for debugging only)
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            // Initialize and activate the platform
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate(onSign);
        }
    }

    void onSign(bool result)
    {
        Debug.Log("onSign: " + result);
    }

    public void LeaderBoard()
    {
        // Does nothing unless sign-in has succeeded.
        if (Social.Active.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
    }
}
