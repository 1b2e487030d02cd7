/*
 * Wraps Unity's Social API, with Google Play Games as the active platform, for sign-in,
 * achievement unlocks and leaderboard scores. Start must run first, because it activates the Play
 * Games platform and keeps the object alive across scenes, and DisplayLeaderboard's cast depends
 * on that. The static unlock and score methods report only while the local user is already
 * authenticated. Calls made before sign-in succeeds are dropped, not queued. The three tier
 * methods map a count to achievement IDs and unlock every tier at or below it through
 * UnlockAchievement.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class AchievementController : MonoBehaviour 
{
	
	
	/// <summary>
	/// Leaderboard ID shared by saveLeaderboard and DisplayLeaderboard, so both address the same
	/// board.
	/// </summary>
	private const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";
	
	/// <summary>
	/// Achievement IDs grouped in score, session and level-fail families; the tier methods at the
	/// end of the class pick from these by threshold.
	/// </summary>
	public const string A_FIFTY_SCORE = "ACHIEVEMENT_ID_PLACEHOLDER_FIFTY_SCORE";
	public const string A_HUNDRED_SCORE = "ACHIEVEMENT_ID_PLACEHOLDER_HUNDRED_SCORE";
	public const string A_HUNDRED_FIFTY_SCORE = "ACHIEVEMENT_ID_PLACEHOLDER_HUNDRED_FIFTY_SCORE";
	public const string A_TWOHUNDRED_SCORE = "ACHIEVEMENT_ID_PLACEHOLDER_TWOHUNDRED_SCORE";
	public const string A_FIVEHUNDRED_SCORE = "ACHIEVEMENT_ID_PLACEHOLDER_FIVEHUNDRED_SCORE";
	public const string A_TEN_TIME_SESSION = "ACHIEVEMENT_ID_PLACEHOLDER_TEN_TIME_SESSION";
	public const string A_TWENTY_FIFE_TIME_SESSION = "ACHIEVEMENT_ID_PLACEHOLDER_TWENTY_FIVE_TIME_SESSION";
	public const string A_FIFTY_TIME_SESSION = "ACHIEVEMENT_ID_PLACEHOLDER_FIFTY_TIME_SESSION";
	public const string A_TEN_PLAYER_DESTROY = "ACHIEVEMENT_ID_PLACEHOLDER_TEN_PLAYER_DESTROY";
	public const string A_FIFTY_PLAYER_DESTROY = "ACHIEVEMENT_ID_PLACEHOLDER_FIFTY_PLAYER_DESTROY";
	public const string A_HUNDRED_PLAYER_DESTROY = "ACHIEVEMENT_ID_PLACEHOLDER_HUNDRED_PLAYER_DESTROY";
	public const string A_FIVE_HUNDRED_PLAYER_DESTROY = "ACHIEVEMENT_ID_PLACEHOLDER_FIVE_HUNDRED_PLAYER_DESTROY";
	
	/// <summary>
	/// singleton instance
	/// </summary>
	private static AchievementController instance;
	
		
		
		/// <summary>
		/// keeps this object across scenes and activates the Google Play Games platform
		/// </summary>
	void Start () 
	{
		instance = this;
		
		DontDestroyOnLoad(this.gameObject);
		// Makes Play Games the active Social platform; the Social calls below go through it from
		// then on.
		PlayGamesPlatform.Activate();
		
	}
	
	/// <summary>
	/// this is a wrapper function for Social.localUser.Authenticate inside a try catch block
	/// </summary>
	public static void SignIn()
	{
		try
		{
			Debug.Log("SignIn");
			// Only a UnityException is caught here; any other exception type propagates to the
			// caller.
			Social.localUser.Authenticate((bool success) => 
			{
				Debug.Log("Authenticated");
				// After authentication, achievements are loaded only to log how many came back;
				// the array itself is not kept.
				Social.LoadAchievements((IAchievement[] achievements) => {
					if (achievements.Length > 0) 
					{
						Debug.Log("Got " + achievements.Length + " achievement instances");
						Debug.Log("My achievements:\n");
					} 
					else
						Debug.Log("No achievements returned");
				});
				
			});
		}
		catch(UnityException)
		{
			Debug.Log("achievements unlock error");
		}
	}
	
	/// <summary>
	/// this is a wrapper function for Social.ReportProgress inside a try catch block
	/// </summary>
	/// <param name="id">
	/// A <see cref="System.String"/>
	/// </param>
	public static void UnlockAchievement(string id)
	{
	      try
		{
	            // When not authenticated the request is skipped silently, with no retry or queue.
	            if (Social.localUser.authenticated) 
	            {
	                // A progress of 100 reports the achievement as fully complete; this method
	                // does not check whether it is already unlocked before reporting.
	                Social.ReportProgress(id, 100, (bool success) => {
	                    // handle success or failure
						if(success)
						{
							Debug.Log("UnlockAchievement");
						}
						else
						{
							Debug.Log("UnlockAchievementfailed");
						}
	                });
	            }
		}
		catch(UnityException)
		{
			Debug.Log("achievements unlock error");
		}
	}
	
	/// <summary>
	///  wrapper function for Social.ReportProgress that reports full progress
	/// </summary>
	/// <param name="id">
	/// A <see cref="System.String"/>
	/// </param>
	public static void UnlockIncrementalAchievementConsective(string id)
	{
		try
		{
			if (Social.localUser.authenticated) 
			{
				// Same report as UnlockAchievement: full progress of 100 in a single call, with no
				// step count.
				Social.ReportProgress(id, 100, (bool success) => 
				{
					// handle success or failure
					if(success)
					{
						Debug.Log("UnlockAchievement");
					}
					else
					{
						Debug.Log("UnlockAchievementfailed");
					}
				});
			}
		}
		catch(UnityException)
		{
			Debug.Log("achievements unlock error");
		}
	}
	
	/// <summary>
	/// Saves the leaderboard.
	/// </summary>
	/// <param name="score">
	/// A <see cref="System.Int32"/>
	/// </param>
	public static void saveLeaderboard(int score)
	{
		// There is no try block here, unlike the unlock wrappers; the score is sent only while
		// signed in.
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(score,LEADERBOARD_ID,(bool success) => 
			{
				if(success)
				{
					Debug.Log("SaveLeaderboard");
				}
				else
				{
					Debug.Log("SaveLeaderboardfailed");
				}
			});
		}
	}
	
	
	/// <summary>
	/// The cast requires Social.Active to be a PlayGamesPlatform, which holds once Start has called
	/// Activate; otherwise it throws InvalidCastException.
	/// </summary>
	public static void DisplayLeaderboard()
	{
			Debug.Log("DisplayLeaderboard");
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);
	}
	
	
	public static void DisplayAchievement()
	{
		// Uses the generic Social call, so unlike DisplayLeaderboard it needs no cast to
		// PlayGamesPlatform.
		Social.ShowAchievementsUI();
	}
		
	
	/// <summary>
	/// Besides returning the sign-in state, it starts an achievement load and log when signed in,
	/// so each call also sends a platform request.
	/// </summary>
	public static bool IsLoggedIn()
	{
			if (Social.localUser.authenticated) 
			{
				Social.LoadAchievements((IAchievement[] achievements) => 
				{
					if (achievements.Length > 0) {
						Debug.Log("Got " + achievements.Length + " achievement instances");
						Debug.Log("My achievements:\n");
					}
					else
						Debug.Log("No achievements returned");
				});			
				
			}

		// Reads authenticated again rather than reusing the earlier check.
		return Social.localUser.authenticated;
	}
	
	/// <summary>
	/// Unlocks every score tier at or below score. For example, 160 falls to the 150 branch and
	/// unlocks 150, 100 and 50, while anything below 50 sends nothing. Lower tiers are reported
	/// again on every call.
	/// </summary>
	public static void UnlockAchievementsForScoreUpdate(int score)
	{
		if (score >= 500) 
		{
			UnlockAchievement (AchievementController.A_FIVEHUNDRED_SCORE);
			UnlockAchievement (AchievementController.A_TWOHUNDRED_SCORE);
			UnlockAchievement (AchievementController.A_HUNDRED_FIFTY_SCORE);
			UnlockAchievement (AchievementController.A_HUNDRED_SCORE);
			UnlockAchievement (AchievementController.A_FIFTY_SCORE);
		} 
		else if(score >= 200)
		{
			
			UnlockAchievement (AchievementController.A_TWOHUNDRED_SCORE);
			UnlockAchievement (AchievementController.A_HUNDRED_FIFTY_SCORE);
			UnlockAchievement (AchievementController.A_HUNDRED_SCORE);
			UnlockAchievement (AchievementController.A_FIFTY_SCORE);
		}
		else if(score >= 150)
		{
			UnlockAchievement (AchievementController.A_HUNDRED_FIFTY_SCORE);
			UnlockAchievement (AchievementController.A_HUNDRED_SCORE);
			UnlockAchievement (AchievementController.A_FIFTY_SCORE);
		}
		else if(score >= 100)
		{
			UnlockAchievement (AchievementController.A_HUNDRED_SCORE);
			UnlockAchievement (AchievementController.A_FIFTY_SCORE);
		}
		else if(score >= 50)
		{
			UnlockAchievement (AchievementController.A_FIFTY_SCORE);
		}
	}
	
	/// <summary>
	/// Thresholds are 10, 25 and 50. A value of 30 unlocks the 25 and 10 achievements; anything
	/// under 10 does nothing.
	/// </summary>
	public static void UnlockAchievementsForSession(int value)
	{
		if (value >= 50) 
		{
			UnlockAchievement (AchievementController.A_FIFTY_TIME_SESSION);
			UnlockAchievement (AchievementController.A_TWENTY_FIFE_TIME_SESSION);
			UnlockAchievement (AchievementController.A_TEN_TIME_SESSION);
		} 
		else if(value >= 25)
		{
			UnlockAchievement (AchievementController.A_TWENTY_FIFE_TIME_SESSION);
			UnlockAchievement (AchievementController.A_TEN_TIME_SESSION);
		}
		else if(value >= 10)
		{
			UnlockAchievement (AchievementController.A_TEN_TIME_SESSION);
		}
	}
	/// <summary>
	/// Thresholds on the level-fail count are 10, 50, 100 and 500. For example, 120 unlocks 100, 50
	/// and 10.
	/// </summary>
	public static void UnlockAchievementsForLevelFail(int value)
	{
		if (value >= 500) 
		{
			UnlockAchievement (AchievementController.A_FIVE_HUNDRED_PLAYER_DESTROY);
			UnlockAchievement (AchievementController.A_HUNDRED_PLAYER_DESTROY);
			UnlockAchievement (AchievementController.A_FIFTY_PLAYER_DESTROY);
			UnlockAchievement (AchievementController.A_TEN_PLAYER_DESTROY);
		} 
		else if(value >= 100)
		{
			UnlockAchievement (AchievementController.A_HUNDRED_PLAYER_DESTROY);
			UnlockAchievement (AchievementController.A_FIFTY_PLAYER_DESTROY);
			UnlockAchievement (AchievementController.A_TEN_PLAYER_DESTROY);
		}
		else if(value >= 50)
		{
			UnlockAchievement (AchievementController.A_FIFTY_PLAYER_DESTROY);
			UnlockAchievement (AchievementController.A_TEN_PLAYER_DESTROY);
		}
		else if(value >= 10)
		{
			UnlockAchievement (AchievementController.A_TEN_PLAYER_DESTROY);
		}
	}
}
