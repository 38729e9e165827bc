/*
 * Wraps the Appodeal SDK for the game: Start initializes interstitial, banner and rewarded-video
 * ads and registers this object for rewarded callbacks, the show and hide methods forward to the
 * SDK, and the callbacks keep rewardVideoReady current and pay coins when a rewarded video
 * finishes.
 */
using UnityEngine;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;



public class ADControll : MonoBehaviour,IRewardedVideoAdListener
{
	public string appKey;
	public static ADControll instance;
	/// <summary>
	/// Mirrors the last rewarded-video load callback: true after a load, false after a failed one.
	/// </summary>
	public bool rewardVideoReady = false;
	public int cornAmount;

	void Start ()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		Appodeal.confirm (2);
		Appodeal.disableLocationPermissionCheck ();
		Appodeal.initialize (appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO);
		Appodeal.setRewardedVideoCallbacks (this);
	}

	public void showIntersticial(){
		Appodeal.show (Appodeal.INTERSTITIAL);
	}

	public void showRewardVideo ()
	{
		Appodeal.show (Appodeal.REWARDED_VIDEO);
	}

	public void showBanner()
	{
		Appodeal.show (Appodeal.BANNER_TOP);
	}
	public void hideBanner()
	{
		Appodeal.hide (Appodeal.BANNER);
	}

	public void onRewardedVideoLoaded ()
	{
		rewardVideoReady = true;
	}

	public void onRewardedVideoFailedToLoad ()
	{
		rewardVideoReady = false;
	}

	public void onRewardedVideoShown ()
	{
		Debug.Log ("Rewarded Video opened");
	}

	public void onRewardedVideoClosed ()
	{
		Debug.Log ("Rewarded Video closed");
	}

	/// <summary>
	/// The reward paid is cornAmount from the inspector; the amount and name the SDK reports are
	/// not used.
	/// </summary>
	public void onRewardedVideoFinished (int amount, string name)
	{
		GameData.AddCoins (cornAmount);
	}
}
