// Stand-in for the ad and analytics service: it shows no ads and sends nothing, only logs that it ran.
using UnityEngine;

public static class AdManager {
	public static void InitializeAdsAnalytics() => Debug.Log("AdManager: ads and analytics started (stand-in)");
}
