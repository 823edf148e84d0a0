// Stand-in for the Google Play Games plugin: a social platform whose user signs in at once, which
// keeps the reported achievement progress and best scores and prints its UIs.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        private PlayGamesClientConfiguration()
        {
        }

        public class Builder
        {
            /// <summary>
            /// The call is ignored here, while the plugin's builder turns on the saved-games API
            /// with it.
            /// </summary>
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        private readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        private readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private string defaultLeaderboard;

        private PlayGamesPlatform()
        {
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>
        /// The configuration is not kept or used here.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            defaultLeaderboard = leaderboardId;
        }

        public void SignOut()
        {
            user.SignOut();
        }

        public void ReportProgress(string achievementId, double progressDone, Action<bool> callback)
        {
            bool success = user.authenticated;
            if (success)
            {
                double kept;
                progress.TryGetValue(achievementId, out kept);
                progress[achievementId] = Math.Max(kept, progressDone);
                Console.WriteLine("Play Games: achievement " + achievementId + " at " + progress[achievementId] + "%");
            }
            callback?.Invoke(success);
        }

        public void IncrementAchievement(string achievementId, int stepsToAdd, Action<bool> callback)
        {
            bool success = user.authenticated;
            if (success)
            {
                int kept;
                steps.TryGetValue(achievementId, out kept);
                // Steps add up without limit here, while the service stops an incremental
                // achievement at its total steps and unlocks it then.
                steps[achievementId] = kept + stepsToAdd;
                Console.WriteLine("Play Games: achievement " + achievementId + " at " + steps[achievementId] + " steps");
            }
            callback?.Invoke(success);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool success = user.authenticated;
            if (success)
            {
                long kept;
                // The higher score always wins here, while the service also has leaderboards on
                // which a lower score ranks better.
                if (!bestScores.TryGetValue(board, out kept) || score > kept)
                {
                    bestScores[board] = score;
                }
                Console.WriteLine("Play Games: score " + score + " on " + board + " (best " + bestScores[board] + ")");
            }
            callback?.Invoke(success);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Play Games: achievements UI");
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Play Games: leaderboard UI " + defaultLeaderboard);
        }

        private class PlayGamesLocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in never fails and shows no UI here.
                authenticated = true;
                Console.WriteLine("Play Games: signed in");
                callback?.Invoke(true);
            }

            public void SignOut()
            {
                authenticated = false;
                Console.WriteLine("Play Games: signed out");
            }
        }
    }
}
