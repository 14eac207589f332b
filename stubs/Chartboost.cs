// Stand-in for the Chartboost ad network: ads are always ready; showing one reports it done at once.
using System;

public static class Chartboost
{
	public static event Action<string> DidCompleteRewardedVideo;
	public static event Action<string> DidCloseInterstitial;

	public static bool HasRewardedVideo(string location) => true;

	public static bool HasInterstitial(string location) => true;

	public static void ShowRewardedVideo(string location)
	{
		Console.WriteLine("[Chartboost] rewarded video shown at " + location);
		DidCompleteRewardedVideo?.Invoke(location);
	}

	public static void ShowInterstitial(string location)
	{
		Console.WriteLine("[Chartboost] interstitial shown at " + location);
		DidCloseInterstitial?.Invoke(location);
	}
}
