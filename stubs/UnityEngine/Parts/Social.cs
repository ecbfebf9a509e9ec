// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms (a local platform that logs each call and succeeds).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Has only authenticated and Authenticate here. Unity's ILocalUser also carries the profile
	/// (userName, id) and the friends list.
	/// </summary>
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	/// <summary>
	/// Has no members here, while Unity's IAchievement exposes id, percentCompleted and completed.
	/// Achievements loaded from this stub carry nothing a caller can read.
	/// </summary>
	public interface IAchievement
	{
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadAchievements(Action<IAchievement[]> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}

	// The engine's own platform: the user signs in at once, the achievements reported are kept here.
	public class Local : ISocialPlatform
	{
		class User : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("[Social] authenticate()");
				authenticated = true;
				if (callback != null)
					callback(true);
			}
		}

		class Achievement : IAchievement
		{
			public string id;
		}

		readonly User user = new User();
		readonly List<Achievement> achievements = new List<Achievement>();

		public ILocalUser localUser { get { return user; } }

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			Debug.Log("[Social] loadAchievements() -> " + achievements.Count);
			if (callback != null)
				callback(achievements.ToArray());
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[Social] reportScore(" + score + ", " + board + ")");
			if (callback != null)
				callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("[Social] reportProgress(" + achievementID + ", " + progress + ")");
			if (!achievements.Exists(x => x.id == achievementID))
				achievements.Add(new Achievement { id = achievementID });
			if (callback != null)
				callback(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			Active.LoadAchievements(callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}
	}
}
