using UnityEngine;

public class GameState : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Kept across scenes; the session fail counter is zeroed once at launch.
		DontDestroyOnLoad(gameObject);
		AdManager.InitializeAdsAnalytics();
		PreferencesManager.setAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY,0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void onBackPressed()
	{

	}
}
