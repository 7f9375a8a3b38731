/*
 * Each CheckForAds call either starts ShowAd(true) or skips straight to AdClosed, which sets the
 * GameMaster level state to StartLoad. ShowAd polls UnityAdsHelper in real time while the game is
 * frozen. A ShowAd(true) run ends in AdClosed whether the ad is shown or a wait times out.
 */
using UnityEngine;
using System.Collections;

public class UnityAdsCall : MonoBehaviour
{
	public string zoneID = string.Empty;
	
	public bool AddsOff = false;
	public bool AdRemove = false;

	public bool nextAdd = false;
	
	public bool disablePause = false;

	public GameObject GameMaster;

	private float _startTime = 0f;
	public float timeout = 15;
	private float _yieldTime = .01f;

	float TimeOut;

	int CountLastAd;
	int NoThreeInRow;

	void Update()
	{
		if(TimeOut > 0)
		{
			TimeOut = TimeOut - Time.deltaTime;
		}

		if(TimeOut < 0)
			{
				TimeOutAd();
				TimeOut =0;
			}

		if(Input.GetKeyDown(KeyCode.U))
		{

		StartCoroutine(ShowAd(false));
		}



	}

	public void TestAds()
	{
		StartCoroutine(ShowAd(false));
	}

	/// <summary>
	/// CountLastAd counts skipped checks, and a value above 4 forces an ad, so after five skips the
	/// sixth call shows one. Otherwise an r of 1 to 24 (24 of 100 values) allows an ad unless
	/// NoThreeInRow shows two ads already in a row.
	/// </summary>
	public void CheckForAds()
	{
		TimeOut = 0;
		
		int r = Random.Range(0, 100);
		
		if(CountLastAd > 4)
		{
			// The game is frozen while the ad loads, so ShowAd waits for it in real time; AdClosed
			// does not restore timeScale.
			Time.timeScale = 0;
			CountLastAd =0;
			NoThreeInRow ++;
			StartCoroutine(ShowAd(true));
		}
		else if(r > 0 && r < 25 && !AddsOff && !nextAdd && !AdRemove && GameMaster.GetComponent<GameMaster>().Level > 0)
		{
			if(NoThreeInRow > 1)
			{
				NoThreeInRow =0;
				CountLastAd ++;
				nextAdd = false;
				AdClosed();
			}
			else
			{
				Time.timeScale = 0;
				CountLastAd =0;
				NoThreeInRow ++;
				StartCoroutine(ShowAd(true));
			}
		}
		else
		{
			NoThreeInRow =0;
			CountLastAd ++;
			nextAdd = false;
			AdClosed();
		}
	}

	public void AdClosed()
	{
		TimeOut = 0;
		GameMaster.GetComponent<GameMaster>().levelState = global::GameMaster.LevelState.StartLoad;
	}

	void TimeOutAd()
	{
		StopCoroutine(ShowAd(true));
		AdClosed();
	}

	/// <summary>
	/// Polls every 0.01 s of real time, for up to timeout seconds per phase: first for
	/// initialization, then for zoneID to be ready. An initialization timeout always restores
	/// timeScale and calls AdClosed.
	/// </summary>
	IEnumerator ShowAd(bool startlevel)
	{
		string zoneName = string.IsNullOrEmpty(zoneID) ? "the default ad placement zone" : zoneID;
		
		_startTime = Time.realtimeSinceStartup;
		while(!UnityAdsHelper.isInitialized)
		{
			if(Time.realtimeSinceStartup - _startTime > timeout)
			{
				Time.timeScale = 1;
				AdClosed();
				Debug.LogWarning("Unity Ads failed to initialize in a timely manner. Ad will not be shown on load.");
				yield break;
			}
			
			yield return new WaitForSecondsRealtime(_yieldTime);
		}
		
		Debug.Log("Unity Ads has finished initializing. Waiting for ads to be ready...");
		
		_startTime = Time.realtimeSinceStartup;
		while(!UnityAdsHelper.isReady(zoneID))
		{
			// On the ready timeout a level start is resumed and loads without the ad.
			if(Time.realtimeSinceStartup - _startTime > timeout)
			{
				Debug.LogWarning(string.Format("The process of showing ads on load for {0} has timed out. Ad was not shown.", zoneName));
				if(startlevel)
				{
					Time.timeScale = 1;
					AdClosed();
				}
				yield break;
			}
			
			yield return new WaitForSecondsRealtime(_yieldTime);
		}
		
		Debug.Log(string.Format("Ads for {0} are available and ready. Showing ad now...", zoneName));
		
		// The second argument is true unless disablePause is set.
		UnityAdsHelper.ShowAd(zoneID, !disablePause);

		TimeOut = 0;
		
		yield return new WaitForSeconds(_yieldTime);

		if(startlevel)
		{
			AdClosed();
		}
	}
}
