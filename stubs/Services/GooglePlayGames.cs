// Stand-in for the games sign-in and leaderboard service (not rebuilt): once activated, sign-in
// succeeds, the best score per board is kept, and the boards are written to the log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) Scores[board] = Math.Max(score, Scores.GetValueOrDefault(board));
            callback(authenticated);
        }

        public void ShowLeaderboardUI() => Debug.Log("Leaderboard: " + string.Join(", ", Scores.Select(s => s.Key + " " + s.Value)));
        public void ShowAchievementsUI() => Debug.Log("Achievements");
    }
}

namespace GooglePlayGames.BasicApi
{
    // GpgsManager_Script imports this namespace and uses nothing from it.
    public class PlayGamesClientConfiguration { }
}
