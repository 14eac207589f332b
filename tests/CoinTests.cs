/*
 * Tests for the coin economy, driven through UI paths: the free gift timer, the rate-us panel,
 * rewarded ads, unlocking characters, and the gold shop. Most tests start from a lost run on the
 * replay screen. LoadAndDie sets up that state, and ReplayAgain shows the replay screen again
 * without a new run. Coin balances, gift times and notification IDs go through PlayerPrefs, so
 * each test sets the values it needs before the screen reads them. Taps are checked through their
 * bool result, where false means the target could not be tapped.
 */
using System;
using UnityEngine;
using Xunit;

public class CoinTests
{
	const string Gift = "UI/Replay/freegift/freegift_text";

	/// <summary>
	/// Opening settings and backing out brings the replay screen up again. Tests use this to count
	/// showings or to make the screen reread PlayerPrefs values they have changed.
	/// </summary>
	static void ReplayAgain()
	{
		UnityPlayer.Tap("UI/Replay/BC/bottom_panel/settings_button");
		UnityPlayer.Tap("UI/Settings/BL/back_button_bg");
	}

	/// <summary>
	/// The high score is set to 50 so that the death lands on the replay screen rather than the
	/// new-high-score screen. The balance is written before Die, so the replay screen starts with
	/// that many coins.
	/// </summary>
	static void LoadAndDie(int coins)
	{
		TestScene.Load();
		Globals.HighScore = 50;
		PlayerPrefs.SetInt("CoinBalance", coins);
		TestScene.Die();
	}

	[Fact]
	public void FreeGiftWaitsFourHoursThenGivesTwentyCoinsOnceAndWaitsAgain()
	{
		LoadAndDie(100);
		// A fresh gift timer starts four hours out, so the label shows one second under four hours
		// and the gift button can't be tapped.
		Assert.Equal("Free Gift in 03:59:59", TestScene.Text(Gift));
		int reminder = PlayerPrefs.GetInt("FreeGiftLocalNotificationID");
		Assert.Contains(reminder, AndroidLocalNotification.Instance.Pending);
		Assert.False(UnityPlayer.Tap("UI/Replay/freegift/freegift_button"));

		// Moving the stored gift time four hours into the past makes the next showing of the
		// replay screen treat the gift as due.
		PlayerPrefs.SetString("FreeGiftTime", DateTime.Now.AddHours(-4).ToString());
		ReplayAgain();
		Assert.Equal("Free Gift", TestScene.Text(Gift));
		Assert.True(UnityPlayer.Tap("UI/Replay/freegift/freegift_button"));
		Assert.True(TestScene.Active("UI/GiftSystem"));
		Assert.True(UnityPlayer.Tap("UI/GiftSystem/CC/gift_button"));
		// A second tap on the gift must fail, so the gift is paid once: 100 + 20 = 120.
		Assert.False(UnityPlayer.Tap("UI/GiftSystem/CC/gift_button"));
		Assert.Equal(120, TestScene.Controller.CoinBalance);
		Assert.True(TestScene.Controller.ReplayscreenObj.IsGiftReceived);
		// Claiming the gift cancels the old reminder and schedules a new one under a fresh ID that
		// is read back from PlayerPrefs.
		Assert.DoesNotContain(reminder, AndroidLocalNotification.Instance.Pending);
		Assert.Contains(PlayerPrefs.GetInt("FreeGiftLocalNotificationID"), AndroidLocalNotification.Instance.Pending);

		UnityPlayer.Key(KeyCode.Escape);
		Assert.True(TestScene.Active(Gift));
		// Only the prefix is checked, because the countdown may have ticked a second by the time
		// the label is read.
		Assert.StartsWith("Free Gift in 03:59:5", TestScene.Text(Gift));
		Assert.False(UnityPlayer.Tap("UI/Replay/freegift/freegift_button"));
	}

	[Fact]
	public void RateUsTakesTheGiftPanelsPlaceOnEveryFifthLockedShowing()
	{
		LoadAndDie(100);
		// Of showings 0 to 10, only 0, 5 and 10 satisfy showing % 5 == 0. On those three the
		// rate-us panel is shown instead of the gift text, and on the other eight the gift text is
		// shown.
		for (int showing = 0; showing < 11; showing++)
		{
			Assert.Equal(showing % 5 == 0, TestScene.Active("UI/Replay/rateus"));
			Assert.Equal(showing % 5 != 0, TestScene.Active(Gift));
			ReplayAgain();
		}
	}

	[Fact]
	public void EachAdNetworkGivesTenCoinsOnceWithTheCoinMessage()
	{
		LoadAndDie(100);
		// Seeds 1, 5, 0 make the replay screen pick Unity Ads, Chartboost's rewarded video, then its interstitial.
		int coins = 100;
		foreach (int seed in new[] { 1, 5, 0 })
		{
			UnityPlayer.Tap("UI/Replay/BC/bottom_panel/settings_button");
			// The seed is set after settings opens and before back is tapped, so the random pick
			// made when the replay screen reappears is fixed by the seed.
			UnityEngine.Random.InitState(seed);
			UnityPlayer.Tap("UI/Settings/BL/back_button_bg");
			Assert.False(TestScene.Active("UI/Replay/coin_earned_msg"));
			Assert.True(UnityPlayer.Tap("UI/Replay/reward_video_ad/video_button"));
			// The video button works once per showing. Each network adds 10, so the balance goes
			// 110, 120, 130.
			Assert.False(UnityPlayer.Tap("UI/Replay/reward_video_ad/video_button"));
			Assert.True(TestScene.Active("UI/Replay/coin_earned_msg"));
			Assert.Equal(coins += 10, TestScene.Controller.CoinBalance);
		}
	}

	[Fact]
	public void CharactersAreBrowsedUnlockedAndPlayedAndTooFewCoinsOpenTheGoldShop()
	{
		TestScene.Load();
		Assert.True(UnityPlayer.Tap("UI/Menu/BL/character_button"));
		Assert.Equal("Boy", TestScene.Text("UI/Character/CC/name_text"));
		UnityPlayer.RunSeconds(0.1f);
		// After 0.1 s, the neighbouring entry in the list is expected to have settled at full
		// scale.
		Assert.True(UnityPlayer.FindPath("UI/Character/CC/list/Apeman").transform.localScale == Vector3.one);
		// Unlock can't be tapped for a character that is already owned.
		Assert.False(UnityPlayer.Tap("UI/Character/BC/unlock_button"));
		UnityPlayer.Drag(-100);
		UnityPlayer.RunSeconds(3);
		Assert.Equal("Batman", TestScene.Text("UI/Character/CC/name_text"));
		Assert.Equal("~100", TestScene.Text("UI/Character/BC/unlock_button/unlock/cost"));
		// Play is refused for a locked character.
		Assert.False(UnityPlayer.Tap("UI/Character/BC/play_button"));

		// Unlocking Batman costs the full 100-coin balance, records the purchase in PlayerPrefs,
		// spawns its model under MyCharacter and swaps in its death sound.
		Assert.True(UnityPlayer.Tap("UI/Character/BC/unlock_button"));
		UnityPlayer.RunSeconds(1);
		Assert.Equal(0, TestScene.Controller.CoinBalance);
		Assert.Equal("Batman", PlayerPrefs.GetString("CharacterPurchased_Batman"));
		Assert.NotNull(UnityPlayer.FindPath("MyCharacter/Character/Batman(Clone)"));
		Assert.Equal("batmandie", TestScene.Find<MyCharacterController>("MyCharacter").characterDeathSFX.name);

		Assert.True(UnityPlayer.Tap("UI/Menu/BL/character_button"));
		// Pressing play on the reopened screen, without dragging, sets the selection back to Boy
		// and spawns Boy's model.
		Assert.True(UnityPlayer.Tap("UI/Character/BC/play_button"));
		UnityPlayer.RunSeconds(1);
		Assert.Equal("Boy", Globals.SelectedCharacter);
		Assert.NotNull(UnityPlayer.FindPath("MyCharacter/Character/Boy(Clone)"));

		UnityPlayer.Tap("UI/Menu/BL/character_button");
		UnityPlayer.Drag(-400);
		UnityPlayer.RunSeconds(3);
		// With 0 coins left, the character 400 units further along can't be afforded, so tapping
		// unlock opens the gold shop instead.
		Assert.True(UnityPlayer.Tap("UI/Character/BC/unlock_button"));
		Assert.True(TestScene.Active("UI/GoldShop"));
		Assert.True(UnityPlayer.Tap("UI/GoldShop/BL/back_button_bg"));
		Assert.True(UnityPlayer.Tap("UI/Character/BL/back_button_bg"));
		Assert.True(TestScene.Active("UI/Menu"));
		UnityPlayer.Tap("UI/Menu/BL/character_button");
		// Escape on the character screen returns to the menu, the same as its back button.
		UnityPlayer.Key(KeyCode.Escape);
		Assert.True(TestScene.Active("UI/Menu"));
	}

	[Fact]
	public void GoldShopShowsBundlesAndStorePricesAndAddsCoinsOnlyWhenPaid()
	{
		const string card = "UI/GoldShop/CC/store/card";
		// Saved with CRLF endings and blank lines.
		TextAsset data = Resources.Load<TextAsset>("data/goldshop");
		string text = data.text;
		// Each newline becomes CRLF plus a blank line, so the shop must parse bundles from text
		// with those line endings and empty lines.
		data.text = text.Replace("\n", "\r\n\r\n");
		LoadAndDie(0);
		Assert.True(UnityPlayer.Tap("UI/Replay/revive/revive_button"));
		// The original text is put back once the shop has opened, so later loads read the
		// unchanged asset.
		data.text = text;
		Assert.Equal("~500", TestScene.Text(card + "2/total_coins"));
		Assert.Equal("coins_5000", TestScene.Find<CoinsProductID>(card + "4/buy_button").ProductID);
		Assert.True(UnityPlayer.Tap(card + "1/buy_button"));
		// With no network, a buy tap only shows the No Internet popup.
		Assert.Equal("No Internet", TestScene.Text("Popup/CC/heading"));
		Assert.True(UnityPlayer.Tap("Popup/CC/confirm_button"));
		Assert.True(UnityPlayer.Tap("UI/GoldShop/BL/back_button_bg"));
		Assert.True(TestScene.Active("UI/Replay"));

		UnityPlayer.Net(NetworkReachability.ReachableViaLocalAreaNetwork);
		InAppBilling.SetPrice("coins_500", "$4.99");
		TestScene.Find<SpriteText>(card + "1/buy_button/price_text").Text = "Buy";
		UnityPlayer.Tap("UI/Replay/revive/revive_button");
		// The Connecting popup is raised while the store starts, then closed once it is ready.
		Assert.Equal("Connecting to Store", TestScene.Text("Popup/CC/heading"));
		Assert.False(TestScene.Active("Popup"));
		Assert.True(AndroidInAppManager.Instance.isInited);
		Assert.Equal("$4.99", TestScene.Text(card + "2/buy_button/price_text"));
		Assert.Equal("Buy", TestScene.Text(card + "1/buy_button/price_text"));

		Assert.True(UnityPlayer.Tap(card + "2/buy_button"));
		Assert.Equal("Processing....", TestScene.Text("Popup/CC/heading"));
		Assert.False(TestScene.Active("Popup"));
		// Until the purchase is answered as paid, the popup closes and no coins are added.
		Assert.Equal(0, TestScene.Controller.CoinBalance);
		InAppBilling.AnswerPaid(true);
		Assert.True(UnityPlayer.Tap(card + "2/buy_button"));
		// After a paid answer, the next buy adds the 500-coin bundle to the empty balance.
		Assert.Equal(500, TestScene.Controller.CoinBalance);
		UnityPlayer.Key(KeyCode.Escape);
		Assert.True(TestScene.Active("UI/Replay"));
	}
}
