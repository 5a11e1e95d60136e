// Stand-in for the sign-in and leaderboard SDK (GooglePlayGames and GooglePlayGames.BasicApi),
// written from the game's calls. There is no server: signing in always succeeds, and while signed
// in the scores reported are kept per board id and each board asked for is recorded as shown
// (null for the default board), where a test can read them. Once activated it is the engine's
// social platform: Social.localUser.authenticated follows its sign-in and Social.ShowLeaderboardUI
// shows its default board.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;
        private bool signedIn;

        /// <summary>The stand-in's own: every score reported while signed in, per board id, in order.</summary>
        public readonly Dictionary<string, List<long>> ReportedScores = new Dictionary<string, List<long>>();

        /// <summary>The stand-in's own: every board shown, in order; null is the default board.</summary>
        public readonly List<string> ShownBoards = new List<string>();

        private PlayGamesPlatform() { }

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public static bool DebugLogEnabled;

        /// <summary>Starts a new platform, signed out, with the configuration given.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        /// <summary>Makes the platform the engine's social platform.</summary>
        public static void Activate()
        {
            PlayGamesPlatform platform = Instance;
            LocalUser.ShowBoard = platform.ShowLeaderboardUI;
            Social.user.authenticated = platform.signedIn;
        }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Social.user.authenticated = true;
            callback?.Invoke(true);
        }

        public void SignOut()
        {
            signedIn = false;
            Social.user.authenticated = false;
        }

        /// <summary>Keeps the score under the board while signed in; the callback tells whether it was kept.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn)
            {
                if (!ReportedScores.TryGetValue(board, out List<long> scores)) ReportedScores[board] = scores = new List<long>();
                scores.Add(score);
            }
            callback?.Invoke(signedIn);
        }

        public void ShowLeaderboardUI() => ShowLeaderboardUI(null);

        internal static void ResetState()
        {
            instance = null;
            LocalUser.ShowBoard = null;
            Social.user.authenticated = false;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (signedIn) ShownBoards.Add(leaderboardId);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        private PlayGamesClientConfiguration() { }

        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
