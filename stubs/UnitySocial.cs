// Stand-in for Unity's Social API (UnityEngine is not here): a sign-in service, not rebuilt. Its
// user signs in at once; it keeps and logs what is reported, and the Show calls print it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
	}

	public interface IScore
	{
		string userID { get; }
		string formattedValue { get; }
		DateTime date { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Entry : IScore
		{
			public long value;
			public string userID { get { return "local"; } }
			public string formattedValue { get { return value.ToString(); } }
			public DateTime date { get; set; }
		}

		class User : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social: signed in");
				callback(true);
			}
		}

		internal static ILocalUser user = new User();
		internal static Dictionary<string, double> achievements = new Dictionary<string, double>();
		internal static Dictionary<string, long> scores = new Dictionary<string, long>();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = Math.Max(progress, achievements.TryGetValue(achievementID, out double old) ? old : 0);
			Debug.Log("Social: achievement " + achievementID + " progress " + progress);
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			Debug.Log("Social: score " + score + " on " + board);
			callback(true);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			// Each entry's date is the time of this call, not the time the score was reported as
			// in Unity's IScore.date.
			callback(scores.Where(s => s.Key == leaderboardID).Select(s => (IScore)new Entry { value = s.Value, date = DateTime.Now }).ToArray());
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social: achievements " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social: leaderboard " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		}
	}
}
