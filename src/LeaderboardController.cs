/*
 * Signs in to Google Play Games on start. On success, it pushes six locally stored counters from
 * PlayerPrefs to their leaderboards and sets the static isSignInLB flag that other UI polls. Each
 * OnAdd method reports one PlayerPrefs value to the leaderboard whose ID is set in the inspector,
 * and does nothing while the local user is not authenticated. Showing the leaderboard re-reports
 * every counter before opening the UI.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class LeaderboardController : MonoBehaviour
{
    /// <summary>
    /// False until an authentication callback sets it, and set back to false after a failed
    /// sign-in.
    /// </summary>
    public static bool isSignInLB;

    public string LEADERBOARD_WIN_HARD;
    public string LEADERBOARD_WIN_MEDIUM;
    public string LEADERBOARD_WIN_EASY;
    public string LEADERBOARD_LEVEL_UNLOCK;
    public string LEADERBOARD_VICTORY_TIMES;
    public string LEADERBOARD_TOTAL_COINS;

    /// <summary>
    /// Assigned in Start, not Awake, so Instance returns null to any caller that runs before this
    /// component's Start.
    /// </summary>
    private static LeaderboardController instance = null;

    public static LeaderboardController Instance
    {
        get
        {
           
            return instance;
                
        }
    }

    void Start()
    {
        instance = this;
        // Activate runs before LogIn so that Social calls go through the Play Games platform.
        PlayGamesPlatform.Activate();
        LogIn();
    }

    public void LogIn() // log in in to game for save state leaderboard
    {
        // The callback runs asynchronously; on success, scores are reported before the flag is
        // raised, and a failure clears the flag.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                OnAddWinHardToLeaderBorad();
                OnAddWinMediumToLeaderBorad();
                OnAddWinEasyToLeaderBorad();
                OnAddUnlockLevelToLeaderBorad();
                OnAddWVictoryTimesToLeaderBorad();
                OnAddCoinsToLeaderBorad();
                isSignInLB = true;
            }
            else {
                isSignInLB = false;
            }

        });
    }

    /// <summary>
    /// Can be called without a sign-in; the reports then skip themselves and only the UI call
    /// remains.
    /// </summary>
    public void ShowLeaderBoard_Android()
    {
        OnAddWinHardToLeaderBorad();
        OnAddWinMediumToLeaderBorad();
        OnAddWinEasyToLeaderBorad();
        OnAddUnlockLevelToLeaderBorad();
        OnAddWVictoryTimesToLeaderBorad();
        OnAddCoinsToLeaderBorad();
        Social.ShowLeaderboardUI();
    }

    public void OnAddWinHardToLeaderBorad()
    {
        if (Social.localUser.authenticated)
        {
            // The score is the raw PlayerPrefs integer, which is 0 when the key was never saved;
            // the result callback does nothing on either success or failure.
            Social.ReportScore(PlayerPrefs.GetInt("WinHard"), LEADERBOARD_WIN_HARD , (bool success) => {

                if (success)
                {
                }
                else
                {
                }
            });
        }
    }

    public void OnAddWinMediumToLeaderBorad()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(PlayerPrefs.GetInt("WinMedium"), LEADERBOARD_WIN_MEDIUM, (bool success) => {

                if (success)
                {
                }
                else
                {
                }
                

            });
        }
    }

    public void OnAddWinEasyToLeaderBorad()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(PlayerPrefs.GetInt("WinEasy"), LEADERBOARD_WIN_EASY, (bool success) => {

                if (success)
                {
                }
                else
                {
                }

            });
        }
    }

    public void OnAddUnlockLevelToLeaderBorad()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(PlayerPrefs.GetInt("CountLevelPass"), LEADERBOARD_LEVEL_UNLOCK, (bool success) => {

                if (success)
                {
                }
                else
                {
                }
                
            });
        }
    }

    public void OnAddWVictoryTimesToLeaderBorad()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(PlayerPrefs.GetInt("VictoryTimes"), LEADERBOARD_VICTORY_TIMES, (bool success) => {

                if (success)
                {
                }
                else
                {
                }
            });
        }
    }

    public void OnAddCoinsToLeaderBorad()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(PlayerPrefs.GetInt("Money"), LEADERBOARD_TOTAL_COINS, (bool success) => {

                if (success)
                {
                }
                else
                {
                }
            });
        }
    }

    public void OnLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void ShowLeaderBoard()
    {
        ShowLeaderBoard_Android();
    }
}
