// Stand-in for the OpenFeint leaderboard service: one local player, signed in by Init; scores and
// achievements live in memory for the run. Lists come back as Java-style objects (size(), get(i)).
// Only a test's own call (offline) makes the sign-in fail, as it does without a network.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OpenFeintFacade
{
	public class User { public string name; }
	public class Score { public long score; public User user; }
	public class Achievement { public bool isUnlocked; }

	public class JavaList<T>
	{
		readonly List<T> items;
		public JavaList(IEnumerable<T> items) { this.items = items.ToList(); }
		public int size() { return items.Count; }
		public T get(int index) { return items[index]; }
	}

	static readonly User player = new User { name = "LocalPlayer" };
	static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	static readonly HashSet<string> unlocked = new HashSet<string>();
	static bool initialized;
	internal static bool offline;

	public void Init(string appName, string key, string secret, string id, int unused)
	{
		initialized = !offline;
		Debug.Log("[OpenFeint] " + player.name + (offline ? " could not sign in" : " signed in"));
	}

	public bool isInitialized() { return initialized; }
	public bool isUserLoggedIn() { return initialized; }

	public void SubmitScore(string leaderboardId, long score)
	{
		scores[leaderboardId] = score;
		Debug.Log("[OpenFeint] score " + score + " on board " + leaderboardId);
	}

	/// <summary>The board's entries, lowest first: the boards hold stage times.</summary>
	public AndroidJavaObject GetHighScoresFromLeaderBoardId(string leaderboardId)
	{
		IEnumerable<Score> entries = scores.Where(s => s.Key == leaderboardId).Select(s => new Score { score = s.Value, user = player });
		return new AndroidJavaObject(new JavaList<Score>(entries.OrderBy(s => s.score)));
	}

	public void UnlockAchievement(int achievement) { unlocked.Add(achievement.ToString()); }
	public bool IsAchievementUnlocked(string achievement) { return unlocked.Contains(achievement); }

	public AndroidJavaObject GetAchievements()
	{
		return new AndroidJavaObject(new JavaList<Achievement>(unlocked.Select(a => new Achievement { isUnlocked = true })));
	}

	public void InGameNotification(string message, string imageName) { Debug.Log("[OpenFeint] " + message); }
	public void OpenDashboard() { Debug.Log("[OpenFeint] dashboard"); }
	public void LaunchLeaderboards() { Debug.Log("[OpenFeint] leaderboards"); }
	public void LaunchAchievements() { Debug.Log("[OpenFeint] achievements"); }

	internal static void Reset()
	{
		scores.Clear();
		unlocked.Clear();
		initialized = offline = false;
	}
}
