// Stand-in for Google Play Games: PlayGamesPlatform, the social platform Activate() installs; sign-in gets the client from the game's PlayGamesClientFactory and succeeds, progress and scores are kept and logged.
using System;
using System.Collections.Generic;
using System.Reflection;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public IPlayGamesClient client;

            public void Authenticate(Action<bool> callback)
            {
                // The plug-in's factory ships with the game (src/GooglePlayGames), internal there.
                if (client == null)
                    client = (IPlayGamesClient)Type.GetType("GooglePlayGames.PlayGamesClientFactory, Game")
                        .GetMethod("GetPlatformPlayGamesClient", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                Log("authenticate() -> signed in");
                authenticated = true;
                if (callback != null)
                    callback(true);
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return percentCompleted >= 100.0; } }
        }

        // Held only: every call is logged either way, as the service stand-ins do.
        public static bool DebugLogEnabled;

        static PlayGamesPlatform instance;

        readonly LocalUser user = new LocalUser();
        // Our own: the progress reported per achievement, and the last score per board.
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activate()");
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        // Our own: the client that sign-in made (null before it).
        public IPlayGamesClient Client
        {
            get { return user.client; }
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            List<IAchievement> list = new List<IAchievement>();
            foreach (KeyValuePair<string, double> a in Achievements)
                list.Add(new Achievement { id = a.Key, percentCompleted = a.Value });
            Log("loadAchievements() -> " + list.Count);
            if (callback != null)
                callback(list.ToArray());
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Log("reportScore(" + score + ", " + board + ")");
            Scores[board] = score;
            if (callback != null)
                callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Log("reportProgress(" + achievementID + ", " + progress + ")");
            Achievements[achievementID] = progress;
            if (callback != null)
                callback(true);
        }

        static void Log(string call)
        {
            Debug.Log("[PlayGames] " + call);
        }
    }
}
