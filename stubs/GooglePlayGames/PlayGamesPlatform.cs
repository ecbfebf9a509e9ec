// Stand-in for Google Play Games: PlayGamesPlatform, the social platform Activate() installs; sign-in gets the client from the game's PlayGamesClientFactory and succeeds, progress is kept, every call is logged.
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
        }

        // Held only: every call is logged either way, as the service stand-ins do.
        public static bool DebugLogEnabled;

        static PlayGamesPlatform instance;

        readonly LocalUser user = new LocalUser();
        // Our own: the progress reported per achievement.
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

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
            for (int i = 0; i < Achievements.Count; i++)
                list.Add(new Achievement());
            Log("loadAchievements() -> " + list.Count);
            if (callback != null)
                callback(list.ToArray());
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Log("reportScore(" + score + ", " + board + ")");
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
