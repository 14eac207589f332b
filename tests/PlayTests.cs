/*
 * Tests for the core run: the start menu, charged jumps, deaths by obstacle or by named cause,
 * high scores, photo sharing, pausing, quitting and revive points. Each test loads the scene
 * fresh, usually starts play by tapping the menu background, and then uses holds, hits and timed
 * waits to drive physics and state changes. Results are read from Globals.eGameState, UI text, the
 * player's transform and the last clip played by the AudioManager source.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// Top-score labels are expected to be this prefix followed by the number.
	/// </summary>
	const string Top = "TOP RGBA(1.000, 0.700, 0.000, 1.000)";

	static AudioSource Sounds
	{
		get { return TestScene.Find<AudioSource>("AudioManager"); }
	}

	static Transform Player
	{
		get { return UnityPlayer.FindPath("MyCharacter").transform; }
	}

	[Fact]
	public void StartShowsTheMenuAndEndsTheWhiteFade()
	{
		TestScene.Load();
		Assert.True(TestScene.Active("UI/Menu/TC/bg"));
		Assert.Equal("~100", TestScene.Text("UI/BuyGold/TR/currency_bal"));
		foreach (string screen in new[] { "Character", "GamePlay", "Pause", "Replay", "GoldShop", "Settings", "PhotoShare", "GiftSystem" })
			Assert.False(TestScene.Active("UI/" + screen));
		// The white fade is up at start and is gone after 1.6 s.
		Assert.True(TestScene.Active("UI/fadeout_white"));
		UnityPlayer.RunSeconds(1.6f);
		Assert.False(TestScene.Active("UI/fadeout_white"));
	}

	[Fact]
	public void PlayShowsScoreZeroAndTheTopScore()
	{
		TestScene.Load();
		Globals.HighScore = 12;
		Assert.True(UnityPlayer.Tap("UI/Menu/TC/bg"));
		Assert.Equal(eGameState.GamePlay, Globals.eGameState);
		Assert.False(TestScene.Active("UI/Menu"));
		Assert.Equal("0", TestScene.Text("UI/GamePlay/TL/score"));
		Assert.Equal(Top + "12", TestScene.Text("UI/GamePlay/TL/top_score"));
	}

	[Fact]
	public void ChargedJumpLaunchesInWholeStepsAndTheLandingScores()
	{
		TestScene.Load();
		Transform camera = UnityPlayer.FindPath("IsomatricCamera").transform;
		UnityPlayer.Tap("UI/Menu/TC/bg");
		UnityPlayer.Hold(0.56f);
		// A 0.56 s hold launches 4 steps: forward speed is 4 × 62 × 0.02 = 4.96, and landing on a
		// platform sets z and the score to 4. A 0.58 s hold launches 5 steps, 6.2, with the long
		// jump sound.
		Assert.Equal(4 * 62 * 0.02f, Player.GetComponent<Rigidbody>().velocity.z, 3);
		Assert.Equal("jump", Sounds.lastPlayed);
		UnityPlayer.RunSeconds(0.8f);
		UnityPlayer.Hit("MyCharacter", "platform");
		Assert.Equal(4, Player.position.z);
		Assert.Equal("4", TestScene.Text("UI/GamePlay/TL/score"));
		UnityPlayer.RunSeconds(5);
		// Five seconds after the landing, the camera has moved to z of about -6.
		Assert.Equal(-6, camera.position.z, 1);

		UnityPlayer.Hold(0.58f);
		Assert.Equal(5 * 62 * 0.02f, Player.GetComponent<Rigidbody>().velocity.z, 3);
		Assert.Equal("jump_long", Sounds.lastPlayed);
	}

	[Fact]
	public void FullChargeLaunchesByItselfAndDrowningEndsTheRun()
	{
		TestScene.Load();
		UnityPlayer.Tap("UI/Menu/TC/bg");
		UnityPlayer.Hold(1);
		// A 1 s hold launches by itself at 7 steps (8.68). The landing is in water, which splashes
		// and then ends the run.
		Assert.Equal(7 * 62 * 0.02f, Player.GetComponent<Rigidbody>().velocity.z, 3);
		UnityPlayer.RunSeconds(0.9f);
		Assert.True(TestScene.Find<ParticleSystem>("WaterSplashVFX").isPlaying);
		Assert.Equal("watersplash", Sounds.lastPlayed);
		UnityPlayer.RunSeconds(0.7f);
		Assert.Equal(eGameState.ScreenShot, Globals.eGameState);
		UnityPlayer.RunSeconds(1.5f);
		Assert.True(TestScene.Active("UI/Replay"));
	}

	[Theory]
	[InlineData("shark", "sharkbite")]
	[InlineData("cargofront", "cargohit")]
	[InlineData("cargoleft", "cargohit")]
	[InlineData("cargoright", "cargohit")]
	[InlineData("crocodile", "crocodilebite")]
	[InlineData("hippo", "sharkbite")]
	[InlineData("pit", "pitfall")]
	public void EachObstacleEndsTheRunWithAScreenshotAndTheReplayScreen(string tag, string sound)
	{
		TestScene.Load();
		UnityPlayer.Tap("UI/Menu/TC/bg");
		UnityPlayer.Hit("MyCharacter", tag);
		Assert.Equal(sound, Sounds.lastPlayed);
		Assert.Equal(eGameState.ScreenShot, Globals.eGameState);
		Assert.Equal(320, Globals.ScreenShotTexture.width);
		Assert.Equal(480, Globals.ScreenShotTexture.height);
		// A second hit with another obstacle must not replace the death sound, so a run ends only
		// once.
		UnityPlayer.Hit("MyCharacter", tag == "shark" ? "crocodile" : "shark");
		Assert.Equal(sound, Sounds.lastPlayed);
		UnityPlayer.RunSeconds(1.4f);
		// The replay screen is not yet up at 1.4 s, and is up by 1.5 s.
		Assert.False(TestScene.Active("UI/Replay"));
		UnityPlayer.RunSeconds(0.1f);
		Assert.Equal(eGameState.Replay, Globals.eGameState);
		Assert.Equal("0", TestScene.Text("UI/Replay/TL/score"));
	}

	[Theory]
	[InlineData("elephant", "cargohit")]
	[InlineData("rhino", "rhinos_stomp")]
	[InlineData("porcupine", "porcupinebite")]
	[InlineData("truckside", "rhinos_stomp")]
	[InlineData("turtle", "falldown")]
	public void OtherDeathsEndTheRunToo(string deathType, string sound)
	{
		TestScene.Load();
		UnityPlayer.Tap("UI/Menu/TC/bg");
		// Scoring 1 before the death is expected to end the run on the photo-share screen, which
		// the high-score test below reaches with a new high score.
		TestScene.Controller.AddScore(1);
		Player.GetComponent<MyCharacterController>().GameOver(deathType, UnityPlayer.FindPath("Background").transform);
		// The later shark hit must leave the death-type sound in place.
		UnityPlayer.Hit("MyCharacter", "shark");
		Assert.Equal(sound, Sounds.lastPlayed);
		UnityPlayer.RunSeconds(1.52f);
		Assert.Equal(eGameState.PhotoShare, Globals.eGameState);
	}

	[Fact]
	public void NewHighScoreOpensPhotoShareAndATieTheReplayScreen()
	{
		TestScene.Load();
		TestScene.Die();
		Assert.Equal(eGameState.PhotoShare, Globals.eGameState);
		// Die scores 4, which beats the default high score. An exact tie at 4 goes to the replay
		// screen instead.
		Assert.Equal(4, Globals.HighScore);
		Assert.Equal("4", TestScene.Text("UI/PhotoShare/CC/high_score"));
		Assert.Equal("highscore_win", Sounds.lastPlayed);
		Assert.True(TestScene.Find<ParticleSystem>("NewHighScoreVFX").isPlaying);
		Assert.True(UnityPlayer.Tap("UI/PhotoShare/BL/back_button"));
		Assert.Equal(eGameState.Replay, Globals.eGameState);
		Assert.Equal(Top + "4", TestScene.Text("UI/Replay/TL/top_score"));

		TestScene.Load();
		Globals.HighScore = 4;
		TestScene.Die();
		Assert.Equal(eGameState.Replay, Globals.eGameState);
		Assert.Equal("4", TestScene.Text("UI/Replay/TL/score"));
	}

	[Fact]
	public void PhotoShareSharesFromTheReplayScreen()
	{
		TestScene.Load();
		TestScene.Die();
		Assert.True(UnityPlayer.Tap("UI/PhotoShare/CC/photo_image/share_button"));
		Assert.Equal(eGameState.Replay, Globals.eGameState);
		Assert.True(TestScene.Active("UI/Replay/CC/bg_image"));
		// The replay screen shows the same texture object as the screenshot taken at death.
		Assert.Same(Globals.ScreenShotTexture, TestScene.Find<UIButton>("UI/Replay/CC/bg_image/image").texture);
	}

	[Fact]
	public void PauseFromButtonEscapeOrBackgroundAndResumeFaster()
	{
		TestScene.Load();
		UnityPlayer.Tap("UI/Menu/TC/bg");
		Assert.True(UnityPlayer.Tap("UI/GamePlay/TC/pause_button"));
		Assert.Equal(eGameState.Pause, Globals.eGameState);
		Assert.Equal(0, Time.timeScale);
		Assert.True(UnityPlayer.Tap("UI/Pause/bg/resume_button"));
		Assert.Equal(eGameState.GamePlay, Globals.eGameState);
		// Resuming sets the time scale to 1.2 instead of 1.
		Assert.Equal(1.2f, Time.timeScale);

		UnityPlayer.Key(KeyCode.Escape);
		Assert.True(TestScene.Active("UI/Pause"));
		UnityPlayer.Key(KeyCode.Escape);
		Assert.Equal(1.2f, Time.timeScale);
		Assert.True(TestScene.Active("UI/GamePlay"));

		// Sending the app to the background pauses it, the same as the button.
		UnityPlayer.Background();
		Assert.Equal(eGameState.Pause, Globals.eGameState);
		Assert.Equal(0, Time.timeScale);
		GameObject pause = UnityPlayer.FindPath("UI/Pause");
		Assert.True(UnityPlayer.Tap("UI/Pause/bg/menu_button"));
		UnityPlayer.RunSeconds(0.5f);
		// The pause screen object is destroyed within 0.5 s of going to the menu.
		Assert.False(pause);
		Assert.True(TestScene.Active("UI/Menu"));
	}

	[Fact]
	public void EscapeOnTheMenuAsksBeforeQuitting()
	{
		TestScene.Load();
		UnityPlayer.Key(KeyCode.Escape);
		// The test expects Dialog to return true when a dialog was open to answer. Saying no keeps
		// the app running and leaves no dialog open, and a yes on a second Escape quits.
		Assert.True(UnityPlayer.Dialog(false));
		Assert.False(UnityPlayer.isQuitting);
		Assert.False(UnityPlayer.Dialog(true));
		UnityPlayer.Key(KeyCode.Escape);
		Assert.True(UnityPlayer.Dialog(true));
		Assert.True(UnityPlayer.isQuitting);
	}

	[Fact]
	public void ScoreNeverGoesDownAndOnlyAPlatformIsTheRevivePoint()
	{
		TestScene.Load();
		TestScene.Die();
		TestScene.Controller.AddScore(2);
		// Adding points after death leaves the score at 4.
		Assert.Equal(4, TestScene.Controller.CurrentScore);

		UnityPlayer.Tap("UI/PhotoShare/BL/back_button");
		UnityPlayer.Tap("UI/Replay/revive/revive_button");
		Assert.Equal(4, Player.position.z);
		UnityPlayer.Hold(0.56f);
		UnityPlayer.RunSeconds(0.8f);
		UnityPlayer.Hit("MyCharacter", "pit");
		// Falling in the pit at z 8 still counts 8, but reviving returns to 4, because only the
		// platform landed on earlier sets the revive point.
		Assert.Equal(8, Player.position.z);
		Assert.Equal(8, TestScene.Controller.CurrentScore);
		UnityPlayer.RunSeconds(1.6f);
		UnityPlayer.Tap("UI/PhotoShare/BL/back_button");
		UnityPlayer.Tap("UI/Replay/revive/revive_button");
		Assert.Equal(4, Player.position.z);
	}
}
