using UnityEngine;

/// <summary>
/// The game's calls into Chartboost. A completed rewarded video and a closed interstitial both give
/// the replay screen's video reward.
/// </summary>
public static class CustomChartboost {

	/// <summary>
	/// Subscribes once, on first use.
	/// </summary>
	static CustomChartboost() {
		Chartboost.DidCompleteRewardedVideo += GiveReward;
		Chartboost.DidCloseInterstitial += GiveReward;
	}

	public static bool HasRewardedVideo(string location) {
		return Chartboost.HasRewardedVideo(location);
	}

	public static bool HasStaticInterstitial(string location) {
		return Chartboost.HasInterstitial(location);
	}

	public static void ShowVideoReward(string location) {
		Chartboost.ShowRewardedVideo(location);
	}

	public static void ShowInterstitial(string location) {
		Chartboost.ShowInterstitial(location);
	}

	private static void GiveReward(string location) {
		GameObject.Find("UI").GetComponent<GameController>().ReplayscreenObj.GiveRewardStatus();
	}
}
