using UnityEngine;

/// <summary>
/// Achievement counters kept through PlayerPrefs.
/// </summary>
public class PreferencesManager {

	public static void setAchievementProgress(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	public static int getAchievementProgress(string key) {
		return PlayerPrefs.GetInt(key);
	}
}
