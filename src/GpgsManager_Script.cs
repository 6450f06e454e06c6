/*
 * Activates Google Play Games as the Social platform and signs in on Start, then opens the
 * leaderboard and achievement screens on request. The sign-in result is only logged.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class GpgsManager_Script : MonoBehaviour
{
    private static System.Action<bool> loginCallback;
    private static System.Action<bool> logoutCallback;
    
    // Start is called before the first frame update
    void Start()
    {
        PlayGamesPlatform.Activate();
        ConectarGoogle();
    }

    public void ConectarGoogle()
    {
        
               Social.localUser.Authenticate((bool Success) =>
               {
                   if (Success)
                   {
                            Debug.Log("Login");
                   }
                   else
                   {
                        Debug.Log("Login Fail !!"); 
                   }
               });
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A signed-in user sees the leaderboard, and the best score held by the LobbyManager on "Main
    /// Camera" is reported. Otherwise sign-in is retried instead.
    /// </summary>
    public void ShowBoard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
            Social.ReportScore(GameObject.Find("Main Camera").GetComponent<LobbyManager_Script>().UserValData.Score, "LEADERBOARD_ID", success =>
            {
                Debug.Log("report_score");
            });
        }

        else
        {
            ConectarGoogle();
        }
    }

    public void ShowAchievement() 
    {
        Social.ShowAchievementsUI();
    }
}
