// Stand-in for the Google Play Games plug-in, a sign-in service: nothing leaves this machine. Signing in
// succeeds at once, and what is reported is kept for the run and shown by the two UIs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
	public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
	public readonly List<(string board, long score)> scores = new List<(string, long)>();
	public bool authenticated { get; private set; }
	public ILocalUser localUser => this;

	public static PlayGamesPlatform Activate() {
		var platform = new PlayGamesPlatform();
		Social.Active = platform;
		return platform;
	}

	public void Authenticate(Action<bool> callback) {
		authenticated = true;
		callback(true);
	}

	public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
		if (authenticated) achievements[achievementID] = progress;
		callback(authenticated);
	}

	public void ReportScore(long score, string board, Action<bool> callback) {
		if (authenticated) scores.Add((board, score));
		callback(authenticated);
	}

	public void LoadAchievements(Action<IAchievement[]> callback) => callback(achievements.Select(a => new Achievement(a.Key, a.Value)).ToArray());

	public void ShowAchievementsUI() => Debug.Log("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));

	public void ShowLeaderboardUI(string board) => Debug.Log("Leaderboard " + board + ": " + string.Join(", ", scores.Where(s => s.board == board).Select(s => s.score)));

	record Achievement(string id, double percentCompleted) : IAchievement;
}
}
