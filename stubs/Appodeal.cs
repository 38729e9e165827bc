// Stand-in for the Appodeal ad network (AppodealAds.Unity), written for this game: no ad is fetched or
// shown. Show and hide print what they show or hide; initialize with REWARDED_VIDEO has a video loaded
// (the listener is told), and showing it plays it through: shown, finished, closed.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded ();
		void onRewardedVideoFailedToLoad ();
		void onRewardedVideoShown ();
		void onRewardedVideoFinished (int amount, string name);
		void onRewardedVideoClosed ();
	}
}

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int BANNER = 2;
		public const int BANNER_TOP = 4;
		public const int REWARDED_VIDEO = 8;

		static bool videoLoaded;
		static IRewardedVideoAdListener rewardedListener;

		public static void confirm (int consent)
		{
		}

		public static void disableLocationPermissionCheck ()
		{
		}

		public static void initialize (string appKey, int adTypes)
		{
			videoLoaded = (adTypes & REWARDED_VIDEO) != 0;
			Console.WriteLine ("[ads] initialized " + appKey);
		}

		public static void setRewardedVideoCallbacks (IRewardedVideoAdListener listener)
		{
			rewardedListener = listener;
			if (videoLoaded) {
				listener.onRewardedVideoLoaded ();
			}
		}

		public static bool show (int adType)
		{
			if (adType == REWARDED_VIDEO) {
				if (!videoLoaded) {
					return false;
				}
				Console.WriteLine ("[ads] rewarded video shown");
				rewardedListener.onRewardedVideoShown ();
				rewardedListener.onRewardedVideoFinished (1, "reward");
				rewardedListener.onRewardedVideoClosed ();
				return true;
			}
			Console.WriteLine (adType == INTERSTITIAL ? "[ads] interstitial shown" : "[ads] banner shown");
			return true;
		}

		public static void hide (int adType)
		{
			Console.WriteLine ("[ads] banner hidden");
		}
	}
}
