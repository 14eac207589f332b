/*
 * Drives the replay screen that follows a death: reviving onto the last landed platform at a
 * rising coin cost, the white fade back to the menu, and the leaderboard, settings, rate-us and
 * share buttons. Each test starts from TestScene.Load, with prefs cleared, a 320x480 screen and no
 * network, and the tests run one at a time because they share static game state.
 */
using System;
using UnityEngine;
using Xunit;

public class ReplayTests
{
	const string Revive = "UI/Replay/revive/revive_button";
	const string Panel = "UI/Replay/BC/bottom_panel/";

	// A high score above the run's, so the death opens the replay screen at once.
	static void ToReplay()
	{
		TestScene.Load();
		Globals.HighScore = 50;
		TestScene.Die();
	}

	[Fact]
	public void ReviveStandsThePlayerAtTheLastPlatformWithControl()
	{
		ToReplay();
		// Tap returns true when it hit the button; the first revive costs 5 coins, so the balance
		// then reads ~95.
		Assert.True(UnityPlayer.Tap(Revive));
		Assert.True(TestScene.Active("UI/GamePlay"));
		Assert.Equal("~95", TestScene.Text("UI/BuyGold/TR/currency_bal"));
		Assert.Equal(-6f, UnityPlayer.FindPath("IsomatricCamera").transform.position.z);
		Transform player = UnityPlayer.FindPath("MyCharacter").transform;
		Vector3 landing = player.position;
		// Die jumped with 0.5 s of charge, which carries 4 units, so the revived player stands at
		// z 4 on that platform.
		Assert.Equal(4f, landing.z);

		UnityPlayer.Hold(0.5f);
		// With no landing collision delivered, the run ends again within these seconds and the
		// player has left the landing spot.
		UnityPlayer.RunSeconds(3.5f);
		Assert.Equal(eGameState.Replay, Globals.eGameState);
		Assert.NotEqual(landing, player.position);
		UnityPlayer.Tap(Revive);
		// No new platform was landed on in between, so this revive returns to the same spot.
		Assert.Equal(landing, player.position);
		Assert.True(TestScene.Active("MyCharacter/speed_indicator"));
		Assert.True(TestScene.Find<Rigidbody>("MyCharacter").useGravity);
		Assert.True(TestScene.Find<Collider>("MyCharacter").enabled);
		// The revived body lands on its platform; the host delivers that collision.
		UnityPlayer.Hit("MyCharacter", "platform");
		UnityPlayer.Hold(0.5f);
		UnityPlayer.RunSeconds(0.8f);
		UnityPlayer.Hit("MyCharacter", "platform");
		// 8 matches two 4-unit jumps, the one before the death and this one after the revive.
		Assert.Equal("8", TestScene.Text("UI/GamePlay/TL/score"));
	}

	[Fact]
	public void ReviveCostDoublesUpToAHundredAndTooFewCoinsOpenTheGoldShop()
	{
		ToReplay();
		// 355 is exactly 5+10+20+40+80+100+100, so paying the seven revives below leaves 0 coins;
		// the cost doubles from 5 and stops at 100.
		PlayerPrefs.SetInt("CoinBalance", 355);
		foreach (int cost in new[] { 5, 10, 20, 40, 80, 100, 100 })
		{
			Assert.Equal("~ " + cost, TestScene.Text(Revive + "/revive_cost"));
			UnityPlayer.Tap(Revive);
			UnityPlayer.Hit("MyCharacter", "shark");
			UnityPlayer.RunSeconds(1.6f);
		}
		Assert.Equal(0, TestScene.Controller.CoinBalance);

		// With 0 coins the revive opens the gold shop in place of the replay screen, and the
		// shop's back button returns there.
		UnityPlayer.Tap(Revive);
		Assert.True(TestScene.Active("UI/GoldShop"));
		Assert.False(TestScene.Active("UI/Replay"));
		Assert.True(UnityPlayer.Tap("UI/GoldShop/BL/back_button_bg"));
		Assert.True(TestScene.Active("UI/Replay"));
		string printed = TestScene.Printed(() => UnityPlayer.Tap(Panel + "share_button"));
		// 320x480 is the screen size that TestScene.Load sets.
		Assert.Contains("[SocialNativeAndroid] share 320x480 image", printed);
	}

	[Fact]
	public void ReplayFadesToWhiteThenReloadsKeepingCoinsAndHighScore()
	{
		ToReplay();
		UnityPlayer.Tap(Revive);
		UnityPlayer.Hit("MyCharacter", "shark");
		UnityPlayer.RunSeconds(1.6f);
		Assert.True(UnityPlayer.Tap(Panel + "replay_button"));
		Assert.True(TestScene.Active("UI/fadein_white"));
		// The white fade calls back about 0.5 s in, so at 0.4 s the replay screen is still up and
		// at 0.6 s the menu has replaced it.
		UnityPlayer.RunSeconds(0.4f);
		Assert.True(TestScene.Active("UI/Replay"));

		UnityPlayer.RunSeconds(0.2f);
		Assert.True(TestScene.Active("UI/Menu"));
		Assert.False(TestScene.Active("UI/Replay"));
		// The coins stay at 95 after the one revive, and the high score set before the run
		// survives the reload.
		Assert.Equal("~95", TestScene.Text("UI/BuyGold/TR/currency_bal"));
		Assert.Equal(50, Globals.HighScore);
	}

	[Fact]
	public void LeaderboardWarnsOfflineAndSignsInOnlineThenTakesTheScore()
	{
		ToReplay();
		UnityPlayer.Tap(Panel + "leaderboard_button");
		// The network is unreachable after TestScene.Load, so the leaderboard button shows this
		// warning.
		Assert.Equal("No Network \nConnection", TestScene.Text("GameCenterWarningPopup/gcWarningText"));
		Assert.True(UnityPlayer.Tap("GameCenterWarningPopup/ok_button"));
		Assert.False(TestScene.Active("GameCenterWarningPopup"));

		UnityPlayer.Net(NetworkReachability.ReachableViaLocalAreaNetwork);
		string printed = TestScene.Printed(() => UnityPlayer.Tap(Panel + "leaderboard_button"));
		Assert.Contains("[GooglePlayManager] leaderboard YOUR_LEADERBOARD_ID", printed);
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);

		UnityPlayer.Tap(Revive);
		UnityPlayer.Hold(0.5f);
		UnityPlayer.RunSeconds(0.8f);
		UnityPlayer.Hit("MyCharacter", "platform");
		UnityPlayer.Hit("MyCharacter", "shark");
		UnityPlayer.RunSeconds(1.6f);
		// The revived run's score of 8 is posted to the leaderboard after the second death.
		Assert.Equal(8, GooglePlayManager.instance.GetScore("YOUR_LEADERBOARD_ID"));
	}

	[Fact]
	public void SettingsSwitchMusicSoundAndShadowsAndLeadToCredits()
	{
		TestScene.Load();
		Globals.ShadowSetting = eToggle.DISABLED;
		Globals.HighScore = 50;
		// Shadows are switched off before the level loads again, so the light starts with no
		// shadows.
		UnityPlayer.LoadLevel("GamePlay");
		UnityPlayer.Frame();
		TestScene.Die();
		Light light = TestScene.Find<Light>("Directional light");
		Assert.Equal(LightShadows.None, light.shadows);
		Assert.True(UnityPlayer.Tap(Panel + "settings_button"));

		AudioSource music = TestScene.Find<AudioSource>("music");
		UnityPlayer.Tap("UI/Settings/CC/music_button");
		UnityPlayer.RunSeconds(0.5f);
		// Switching music off fades it: about half volume after 0.5 s and 0 after 1 s.
		Assert.InRange(music.volume, 0.4f, 0.6f);
		UnityPlayer.RunSeconds(0.5f);
		Assert.Equal(0f, music.volume);
		music.lastPlayed = null;
		UnityPlayer.Tap("UI/Settings/CC/music_button");
		Assert.Equal("theme", music.lastPlayed);
		Assert.InRange(music.volume, 0f, 0.1f);
		UnityPlayer.Tap("UI/Settings/CC/music_button");
		UnityPlayer.RunSeconds(1);
		Assert.Equal(0f, music.volume);
		// The fourth tap leaves music on for the rest of the test.
		UnityPlayer.Tap("UI/Settings/CC/music_button");

		AudioSource sounds = TestScene.Find<AudioSource>("AudioManager");
		UnityPlayer.Tap("UI/Settings/CC/sfx");
		UnityPlayer.Tap("UI/Settings/CC/sfx");
		// Two taps bring SFX back to enabled; the third, below, turns it off, so the credits taps
		// that follow must play nothing.
		Assert.Equal(eToggle.ENABLED, Globals.SFXSetting);
		UnityPlayer.Tap("UI/Settings/CC/sfx");
		sounds.lastPlayed = null;
		Assert.True(UnityPlayer.Tap("UI/Settings/CC/credits"));
		Assert.True(TestScene.Active("UI/Credits"));
		UnityPlayer.Key(KeyCode.Escape);
		UnityPlayer.Tap("UI/Settings/CC/credits");
		Assert.True(UnityPlayer.Tap("UI/Credits/BL/back_button_bg"));
		Assert.True(TestScene.Active("UI/Settings"));
		Assert.Null(sounds.lastPlayed);

		UnityPlayer.Tap("UI/Settings/CC/shadow");
		// Each shadow tap flips the light between hard shadows and none, and the shadow_off icon
		// is shown only while shadows are off.
		Assert.Equal(LightShadows.Hard, light.shadows);
		Assert.False(TestScene.Active("UI/Settings/CC/shadow/shadow_off"));
		UnityPlayer.Tap("UI/Settings/CC/shadow");
		Assert.Equal(LightShadows.None, light.shadows);
		Assert.True(TestScene.Active("UI/Settings/CC/shadow/shadow_off"));
		UnityPlayer.Key(KeyCode.Escape);
		Assert.True(TestScene.Active("UI/Replay"));
		AudioSource voice = TestScene.Find<AudioSource>("MyCharacter");
		UnityPlayer.Tap(Revive);
		voice.lastPlayed = null;
		// With SFX still off, the revived character's own AudioSource plays nothing over 16 s.
		UnityPlayer.RunSeconds(16);
		Assert.Null(voice.lastPlayed);
	}

	[Fact]
	public void RateUsOfflineShowsAPopupAndOnlineOpensTheStorePage()
	{
		ToReplay();
		Assert.True(UnityPlayer.Tap("UI/Replay/rateus/rateus_button"));
		Assert.Equal("No Internet", TestScene.Text("Popup/CC/heading"));
		Assert.True(UnityPlayer.Tap("Popup/CC/confirm_button"));
		Assert.False(TestScene.Active("Popup"));

		UnityPlayer.Net(NetworkReachability.ReachableViaCarrierDataNetwork);
		string printed = TestScene.Printed(() => UnityPlayer.Tap("UI/Replay/rateus/rateus_button"));
		// Carrier data counts as online too: the store page opens for the game's package and the
		// rate-us prompt is hidden.
		Assert.Contains("open market://details?id=" + Globals.GooglePlayPackageName, printed);
		Assert.False(TestScene.Active("UI/Replay/rateus"));
	}

	[Fact]
	public void SharePreviewsAndPostsTheScreenshotAndClosesEachWay()
	{
		ToReplay();
		string printed = TestScene.Printed(() => UnityPlayer.Tap(Panel + "share_button"));
		Assert.Contains("[SocialNativeAndroid] share 320x480 image", printed);
		Assert.True(TestScene.Active("UI/Replay/CC/bg_image"));
		// The preview shows the same texture object held in Globals.ScreenShotTexture.
		Assert.Same(Globals.ScreenShotTexture, TestScene.Find<UIButton>("UI/Replay/CC/bg_image/image").texture);
		UnityPlayer.Tap(Panel + "share_button");
		Assert.False(TestScene.Active("UI/Replay/CC/bg_image"));

		UnityPlayer.Tap(Panel + "share_button");
		Assert.True(UnityPlayer.Tap("UI/Replay/CC/bg_image/bg"));
		Assert.False(TestScene.Active("UI/Replay/CC/bg_image"));
		UnityPlayer.Tap(Panel + "share_button");
		Assert.True(TestScene.Active("UI/Replay/CC/bg_image"));
		UnityPlayer.Key(KeyCode.Escape);
		Assert.False(TestScene.Active("UI/Replay/CC/bg_image"));
		// The first Escape closes the preview, and Dialog(false) returns false at that point.
		Assert.False(UnityPlayer.Dialog(false));

		UnityPlayer.Key(KeyCode.Escape);
		// With nothing left to close, a second Escape makes Dialog(false) return true, and the
		// replay screen is still active afterwards.
		Assert.True(UnityPlayer.Dialog(false));
		Assert.True(TestScene.Active("UI/Replay"));
	}
}
