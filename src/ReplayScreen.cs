/*
 * Game-over screen offering revive, replay, leaderboard, settings, rate-us, share, a timed free
 * gift and a rewarded video. Awake looks up every child and controller once and wires the buttons,
 * and ShowScreen refreshes the screenshot, revive price, video offer and gift countdown on each
 * showing. Revive cost doubles after each paid revive, up to 100. The gift timer is a timestamp in
 * PlayerPrefs with a matching Android local notification. Screen changes go through
 * Globals.eGameState and GameController.EnableGameState.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
public class ReplayScreen : MonoBehaviour, IMenuScreen
{
	private UIButton  m_screenshotImage,
					  m_reviveButton,
					  m_replayButton,
					  m_leaderboardButton,
					  m_settingsButton,
					  m_freeVideoButton,
					  m_rateUsButton,
					  m_shareButton,
					  m_freeGiftButton,
					  m_bgButton;
	
	
	private GameObject m_reviveObject,
					   m_rateusObject,
			           m_imageObject,
				 	   m_freeGiftObject,
                    	m_rewardVideoObj,
					   m_rewardMsg,
                       m_GameCenterWarningPopup;
	
	private SpriteText m_reviveCost,m_freeGiftText,m_gcWarningText;
	public const string NO_INTERNET_MSG = "No Network \nConnection";
	public const string NOT_LOGGED_IN_TO_GAMECENTER = "Please Login \nusing \nGameCenter App";
	
	/// <summary>
	/// True while the screenshot panel is open; the share button toggles it and CloseButtonDelegate
	/// clears it.
	/// </summary>
	private bool	 m_bIsScreenShotShown;
	/// <summary>
	/// Each paid revive doubles this price, so it runs 5, 10, 20, 40, 80 and then stays at 100.
	/// </summary>
	private int	     m_iReviveCost = 5;

	private GameController m_gameController;
	private SocialNativeIOS m_iosNativeSocialObj;
	private SocialNativeAndroid m_androidNativeSocialObj;
    private UIButton m_GameCenterOkButton;
	private int[] 	 m_iReviveCostArr = { 10, 20, 30 };
	/// <summary>
	/// The wait between gifts, four hours or 14400 seconds, which is also the notification delay.
	/// </summary>
	private System.TimeSpan m_timeForFreeGift = new System.TimeSpan(4, 0, 0);
	private eVideoAdType m_adType;
	private int m_iAndroidFreeGiftLocalNotificationID;
	/// <summary>
	/// Static, so the rate-us cadence is shared by all instances for as long as the class is
	/// loaded.
	/// </summary>
	private static int m_iRateUsCount = 0;
	
	
	#region LIFE_CYCLE_DELEGATES
	private void Awake()
	{
		m_iReviveCost = 5;
		
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
		m_iosNativeSocialObj = GameObject.Find("IOS_Social_Native").GetComponent<SocialNativeIOS>();
		m_androidNativeSocialObj = GameObject.Find("Android_Social_Native").GetComponent<SocialNativeAndroid>();
		
		m_GameCenterWarningPopup = GameObject.Find("GameCenterWarningPopup");
        m_gcWarningText = GameObject.Find("gcWarningText").GetComponent<SpriteText>();
        m_GameCenterOkButton = GameObject.Find("GameCenterWarningPopup/ok_button").GetComponent<UIButton>();
        m_GameCenterOkButton.SetValueChangedDelegate(GCScreenOkButtonDelegate);
		
		m_reviveObject			= transform.Find("revive").gameObject;
		m_rateusObject			= transform.Find("rateus").gameObject;
		m_imageObject			= transform.Find("CC/bg_image").gameObject;
		
		m_reviveButton			= transform.Find("revive/revive_button").GetComponent<UIButton>();
		m_replayButton			= transform.Find("BC/bottom_panel/replay_button").GetComponent<UIButton>();
		m_leaderboardButton		= transform.Find("BC/bottom_panel/leaderboard_button").GetComponent<UIButton>();
		m_settingsButton		= transform.Find("BC/bottom_panel/settings_button").GetComponent<UIButton>();
		m_rateUsButton     		= transform.Find("rateus/rateus_button").GetComponent<UIButton>();
		
		m_shareButton     		= transform.Find("BC/bottom_panel/share_button").GetComponent<UIButton>();
		
		m_screenshotImage  	= transform.Find("CC/bg_image/image").GetComponent<UIButton>();
		m_freeGiftButton   	= transform.Find("freegift/freegift_button").GetComponent<UIButton>();
		m_bgButton  		= transform.Find("CC/bg_image/bg").GetComponent<UIButton>();
		
		
		m_rewardVideoObj 		= transform.Find("reward_video_ad").gameObject;
		m_rewardMsg      		= transform.Find("coin_earned_msg").gameObject;
		m_freeGiftObject 		= transform.Find("freegift").gameObject;
		
		m_freeVideoButton 		= transform.Find("reward_video_ad/video_button").GetComponent<UIButton>();
		m_reviveCost			= transform.Find("revive/revive_button/revive_cost").GetComponent<SpriteText>();
		m_freeGiftText			= transform.Find("freegift/freegift_text").GetComponent<SpriteText>();
	
		m_reviveButton.SetValueChangedDelegate(ReviveButtonDelegate);
		m_replayButton.SetValueChangedDelegate(ReplayButtonDelegate);
		m_leaderboardButton.SetValueChangedDelegate(LeaderboardButtonDelegate);
		m_settingsButton.SetValueChangedDelegate(SettingsButtonDelegate);
		m_rateUsButton.SetValueChangedDelegate(RateUsDelegate);
		m_shareButton.SetValueChangedDelegate(ShareButtonDelegate);
		m_freeGiftButton.SetValueChangedDelegate(FreeGiftButtonDelegate);
		m_bgButton.SetValueChangedDelegate(CloseButtonDelegate);
		m_freeVideoButton.SetValueChangedDelegate(WatchVideoDelegate);
		
		m_imageObject.SetActive(false);
		m_bIsScreenShotShown = false;
		
		// Reads back the last scheduled notification id so a reschedule can cancel it; if the key
		// is absent, the field's default of 0 is kept.
		m_iAndroidFreeGiftLocalNotificationID = PlayerPrefs.GetInt("FreeGiftLocalNotificationID",m_iAndroidFreeGiftLocalNotificationID);
		string myUnityAppId = "YOUR_UNITY_ADS_GAME_ID";
		
		// Unity Ads is initialised only where the platform supports it; the false argument is the
		// test-mode flag.
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(myUnityAppId, false);
		} else {
			Debug.Log("Platform not supported");
		}
		
        // The sign-in text is the default, and LeaderboardButtonDelegate replaces it with the
        // network message when it opens the popup.
        m_gcWarningText.Text = NOT_LOGGED_IN_TO_GAMECENTER;
        m_GameCenterWarningPopup.SetActive(false);

		
	}
	
	private void Update()
	{
        
	}
    #endregion
	
	public void GoToBackScreen()
	{
		// A back press first closes an open screenshot panel and asks about quitting only when no
		// panel is open.
		if (m_imageObject.activeSelf)
		{
			CloseButtonDelegate(m_bgButton);
		}
		else
		{
            AndroidDialog dialog = AndroidDialog.Create("Mad Hop", "Are you sure you want to exit?");
            dialog.OnComplete += delegate(AndroidDialogResult result)
            {
                OnDialogClose(result);
            };
		}
	}



    private void OnDialogClose(AndroidDialogResult result)
    {
        // Only YES quits; NO and any other result leave the game running.
        switch (result)
        {
            case AndroidDialogResult.YES:
                Application.Quit();
                break;
            case AndroidDialogResult.NO:
                break;
        }
    }
	
	public void ApplyScreenShot()
	{
		m_screenshotImage.SetTexture(Globals.ScreenShotTexture);
	}
	
	public void ShowScreen()
	{
		ApplyScreenShot();
		
		// Both panels are hidden, then revive is shown again; rate-us stays hidden unless GetTime
		// turns it on.
		m_reviveObject.SetActive(false);
		m_rateusObject.SetActive(false);
		// GetTime hides the gift panel on a rate-us showing, so each show starts with it visible
		// again; otherwise a gift that unlocks later could not be seen.
		m_freeGiftObject.SetActive(true);
		
        m_reviveObject.SetActive(true);
        // Shows the current price, for example the gold symbol, a space and 20 after two paid
        // revives.
        m_reviveCost.Text = Globals.GoldSymbol + " " + m_iReviveCost;

        // IsVideoAdAvailable also sets m_adType, which WatchVideoDelegate uses to choose the
        // network when the video button is pressed.
        if (!IsVideoAdAvailable())
        {
            m_rewardVideoObj.SetActive(false);
        }
        else
        {
            m_rewardVideoObj.SetActive(true);
        }

        // The gift button starts hidden, and only GetTime shows it again once the wait has passed.
        m_freeGiftButton.gameObject.SetActive(false);
        GetTime();
	}

    bool IsVideoAdAvailable()
    {
        bool result = false;

        // Range with int arguments excludes the maximum, so 1, 2 or 3 is cast to eVideoAdType; a
        // value matching no case leaves result false.
        m_adType = (eVideoAdType)UnityEngine.Random.Range(1, 4);

        switch (m_adType)
        {
            case eVideoAdType.ChartboostRewardVideoAd:
                result = CustomChartboost.HasRewardedVideo("reward_coins_video");
                break;

            case eVideoAdType.ChartboostVideoAd:
                result = CustomChartboost.HasStaticInterstitial("normal_video_ad");
                break;

            case eVideoAdType.Unity:
                result = Advertisement.isReady();
                break;
        }

        if (result)
        {
            return result;
        }

        // When the random pick has nothing ready, the networks are tried in a fixed order:
        // Chartboost rewarded video, then Chartboost interstitial, then Unity. m_adType becomes
        // whichever reports ready first.
        if (CustomChartboost.HasRewardedVideo("reward_coins_video"))
        {
            m_adType = eVideoAdType.ChartboostRewardVideoAd;
            result = true;
        }
        else if (CustomChartboost.HasStaticInterstitial("normal_video_ad"))
        {
            m_adType = eVideoAdType.ChartboostVideoAd;
            result = true;
        }
        else if (Advertisement.isReady())
        {
            m_adType = eVideoAdType.Unity;
            result = true;
        }

        return result;
    }

	private void GetTime()
	{
		// The time is stored with DateTime.ToString and read back with TryParse. If parsing fails,
		// cTime is DateTime.MinValue, the difference is huge and the gift shows as ready.
		string sTime = PlayerPrefs.GetString("FreeGiftTime", string.Empty);
		System.DateTime cTime;
		if (!string.IsNullOrEmpty(sTime))
		{
			System.DateTime.TryParse(sTime, out cTime);
		}
		else
		{
			// With no stored time, the clock starts now and a notification is booked four hours
			// ahead, so the first gift starts out locked.
			cTime = System.DateTime.Now;
			PlayerPrefs.SetString("FreeGiftTime", cTime.ToString());
			
			AndroidLocalNotification.Instance.CancelLocalNotification(m_iAndroidFreeGiftLocalNotificationID);
			m_iAndroidFreeGiftLocalNotificationID = AndroidLocalNotification.Instance.ScheduleLocalNotification("MadHop", "Hop in for a Free Gift now!",(int)m_timeForFreeGift.TotalSeconds);
			PlayerPrefs.SetInt("FreeGiftLocalNotificationID", m_iAndroidFreeGiftLocalNotificationID);
		}

		System.DateTime currentTime = System.DateTime.Now;
		System.TimeSpan timeDifference = currentTime - cTime;

		// For example, a time stored 4 h 10 m ago unlocks the gift, while one stored 1 h 15 m ago
		// does not.
		if (timeDifference >= m_timeForFreeGift)
		{
			m_freeGiftText.Text = "Free Gift";
			m_freeGiftButton.gameObject.SetActive(true);
        }
		else
		{
			System.TimeSpan timeTillGift = m_timeForFreeGift - timeDifference;
			
			// These are components rather than totals, which works because the wait is under a
			// day; 1 h 15 m elapsed shows 02:45:00.
			m_freeGiftText.Text = string.Format("Free Gift in {0:00}:{1:00}:{2:00}", timeTillGift.Hours, timeTillGift.Minutes, timeTillGift.Seconds);

			// The counter starts at 0 and advances only on locked showings, so rate-us replaces
			// the gift panel on the first locked showing and every fifth one after it.
			if (m_iRateUsCount % 5 == 0)
			{
				m_rateusObject.SetActive(true);
				m_freeGiftObject.SetActive(false);
			}
			m_iRateUsCount++;
		}
	}
	
	/// <summary>
	/// Restarts the four-hour wait from now, replaces the pending notification and stores the new
	/// id for the next cancel.
	/// </summary>
	public void ResetGiftTimer()
	{
		PlayerPrefs.SetString("FreeGiftTime", System.DateTime.Now.ToString());
		AndroidLocalNotification.Instance.CancelLocalNotification(m_iAndroidFreeGiftLocalNotificationID);
		m_iAndroidFreeGiftLocalNotificationID = AndroidLocalNotification.Instance.ScheduleLocalNotification("MadHop", "Hop in for a Free Gift now!",(int)m_timeForFreeGift.TotalSeconds);
		PlayerPrefs.SetInt("FreeGiftLocalNotificationID", m_iAndroidFreeGiftLocalNotificationID);
	}
	
	#region BUTTON_DELEGATES
	public bool IsGiftReceived{ get; set; }
	
	/// <summary>
	/// Whenever the screen is hidden, the reward message and video offer are cleared, and
	/// ShowScreen decides again whether the video button returns.
	/// </summary>
	private void OnDisable()
	{
		m_rewardMsg.SetActive(false);
		m_rewardVideoObj.SetActive(false);
	}
	
	private void WatchVideoDelegate(IUIObject obj)
	{
		// Uses the network chosen by the most recent IsVideoAdAvailable call in ShowScreen.
		switch(m_adType)
		{
			case eVideoAdType.Unity:
			{
				ShowOptions videoObj = new ShowOptions();
				videoObj.resultCallback = AdCallback;
				Advertisement.Show(null, videoObj);
			}
			break;

			case eVideoAdType.ChartboostRewardVideoAd:
				CustomChartboost.ShowVideoReward("reward_coins_video");
				break;
			case eVideoAdType.ChartboostVideoAd:
				CustomChartboost.ShowInterstitial("normal_video_ad");
				break;
		}
	}

    /// <summary>
    /// The ShowResult value is passed over; any callback from the Unity ad leads to
    /// GiveRewardStatus.
    /// </summary>
    private void AdCallback(ShowResult sr)
    {
        GiveRewardStatus();
    }

	/// <summary>
	/// Swaps the video offer for the earned-coins message and adds 10 coins; the message stays
	/// until OnDisable.
	/// </summary>
	public void GiveRewardStatus()
	{
		m_rewardVideoObj.SetActive(false);
		m_rewardMsg.SetActive(true);
		m_gameController.ChangeCoinBalance(10);   
	}
	
	private void ReviveButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		
		// The price is checked before charging. Without enough coins, the player goes to the gold
		// shop, with Replay recorded as the state to return to.
		if (m_gameController.CoinBalance >= m_iReviveCost)
		{
			// The screenshot texture is destroyed here, so ApplyScreenShot depends on a new
			// Globals.ScreenShotTexture being set before the next ShowScreen.
			Destroy(Globals.ScreenShotTexture);
			System.GC.Collect();
			
			// The charge is taken before doubling, so the player pays the price that was
			// displayed.
			m_gameController.ChangeCoinBalance(m_iReviveCost * -1);
			m_gameController.Revive();
			
			m_iReviveCost *= 2;
			if (m_iReviveCost >= 100)
			{
				m_iReviveCost = 100;
			}
		}
		else
		{
			Globals.eLastGameState = eGameState.Replay;
			Globals.eGameState = eGameState.GoldShop;
			m_gameController.EnableGameState();
		}
	}

    private void LeaderboardButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");

        // Any reachability other than carrier data or local network shows the popup with the
        // network message and returns.
        if (Application.internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            m_GameCenterWarningPopup.SetActive(true);
            m_gcWarningText.Text = NO_INTERNET_MSG;
            return;
        }

        if (MyGooglePlayManager.Instance.IsConnectedToGooglePlay)
        {
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
        }
        else
        {
            // When not connected, the leaderboard opens from the connect callback, so it appears
            // only after sign-in.
            MyGooglePlayManager.Instance.ConnectToGooglePlay(() => { SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");});
        }
    }
	
	private void SettingsButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		
		Globals.eGameState = eGameState.Settings;
		m_gameController.EnableGameState();
	}
	
	private void ReplayButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		
		m_gameController.Replay();
	}
	
	private void RateUsDelegate(IUIObject Obj)
	{
       AudioManager.Play("buttonclick");
		
		// With a network, the store page opens through the market scheme and the rate-us panel
		// hides; otherwise a popup appears and the panel stays.
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
		    Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			Application.OpenURL("market://details?id=" + Globals.GooglePlayPackageName);
			m_rateusObject.SetActive(false);
		}
		else
		{
			GenericPopup.ShowPopup("No Internet", "Please connect To Internet", string.Empty,
				"OK", GenericPopup.PopupType.Confirm, (status) =>
				{
					AudioManager.Play("buttonclick");
				}, false);
		}
	}
	
	public void CallShareButton()
	{
		// Runs the share toggle as if the button were pressed, click sound included.
		ShareButtonDelegate(m_shareButton);
	}
	
	private void ShareButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		
		// The first press opens the panel and posts the screenshot; the next press only closes it.
		// The flag flips after either branch.
		if (!m_bIsScreenShotShown)
		{
			m_imageObject.SetActive(true);
			m_androidNativeSocialObj.PostScreenShot(Globals.ScreenShotTexture);

		}
		else
		{
			m_imageObject.SetActive(false);
		}
		m_bIsScreenShotShown = !m_bIsScreenShotShown;
	}

    private void GCScreenOkButtonDelegate (IUIObject obj) 
    {
        m_GameCenterWarningPopup.SetActive(false);
    }
	
	/// <summary>
	/// Also wired to the panel background, so tapping it closes the image and resets the flag, and
	/// the next share press opens the panel again.
	/// </summary>
	private void CloseButtonDelegate(IUIObject obj)
	{
		m_imageObject.SetActive(false);
		m_bIsScreenShotShown = false;
	}
	
	private void FreeGiftButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		
		Globals.eGameState = eGameState.GiftScreen;
		m_gameController.EnableGameState();
	}
	#endregion

}
