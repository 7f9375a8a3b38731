// Stand-in for the Unity Ads helper: ads, not rebuilt. Initialized and ready at once; an ad is
// logged as shown and closed.
public static class UnityAdsHelper
{
	public static bool isInitialized { get { return true; } }

	public static bool isReady(string zoneId)
	{
		return true;
	}

	// pause: the game was paused (timeScale 0) for the ad, so it is resumed when the ad closes.
	public static void ShowAd(string zoneId, bool pause)
	{
		string zone = string.IsNullOrEmpty(zoneId) ? "default zone" : "zone " + zoneId;
		UnityEngine.Debug.Log("Ads: ad shown in " + zone);
		UnityEngine.Debug.Log("Ads: ad closed in " + zone);
		if (pause)
			UnityEngine.Time.timeScale = 1;
	}
}
