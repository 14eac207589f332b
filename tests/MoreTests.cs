/*
 * Tests for video recording controls, friend markers along the level, music, screen fitting, the
 * generic popup, leaderboard friend rows and the character's idle voice. Reload sets the screen
 * size and reloads the GamePlay level for one frame, so screen-dependent setup runs again. Some
 * tests build a GameObject while it is inactive, add components, and only then activate it. This
 * way the components' startup runs with the test's configuration already in place. A private list
 * is read by reflection to see which friend markers were placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MoreTests
{
	const string Board = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// The frame after LoadLevel lets the new level's startup run before any assert.
	/// </summary>
	static void Reload(int width = 320, int height = 480)
	{
		Screen.width = width;
		Screen.height = height;
		UnityPlayer.LoadLevel("GamePlay");
		UnityPlayer.Frame();
	}

	[Fact]
	public void RecordButtonOpensControlsThatRecordShareReplayAndOpen()
	{
		TestScene.Load();
		Assert.False(TestScene.Active("Video_Recording"));
		Assert.True(UnityPlayer.Tap("UI/Menu/BR/video_recording_button"));
		// The record button hides itself once the recording controls are open.
		Assert.False(TestScene.Active("UI/Menu/BR/video_recording_button"));
		// Before anything has been recorded, the recorded-video button can't be tapped.
		Assert.False(UnityPlayer.Tap("Video_Recording/BR/recorded_video_button"));
		Assert.Contains("recording started", TestScene.Printed(() => UnityPlayer.Tap("Video_Recording/BR/recording_start_button")));
		Assert.False(TestScene.Active("Video_Recording/BR/recording_start_button"));
		string stopped = TestScene.Printed(() => UnityPlayer.Tap("Video_Recording/BR/recording_stop_button"));
		Assert.Contains("recording stopped", stopped);
		Assert.Contains("sharing modal shown", stopped);
		Assert.False(TestScene.Active("Video_Recording/BR/recording_stop_button"));
		Assert.Contains("playing last recording", TestScene.Printed(() => UnityPlayer.Tap("Video_Recording/BR/recorded_video_button")));
		Assert.Contains("[Everyplay] opened", TestScene.Printed(() => UnityPlayer.Tap("Video_Recording/BR/everyplay_button")));

		// Tapping the menu background starts play, which is expected to close the recording
		// controls.
		UnityPlayer.Tap("UI/Menu/TC/bg");
		Assert.False(TestScene.Active("Video_Recording"));
	}

	[Fact]
	public void FriendsGetOneMarkerPerScoreAlongTheLevelUntilCleared()
	{
		TestScene.Load();
		Social.AddFriend("f1", "Ann");
		Social.AddFriend("f2", "Bob");
		Social.AddFriend("f3", "Cid");
		// Scores come from three friends, the local player and a non-friend. The friends hold two
		// distinct scores, 20 for f1 and f3 and 7 for Bob, which matches the two markers expected.
		Social.AddScore(Board, "f1", 20);
		Social.AddScore(Board, "local", 30);
		Social.AddScore(Board, "stranger", 40);
		Social.AddScore(Board, "f2", 7);
		Social.AddScore(Board, "f3", 20);
		Reload();
		GCFriendsOnLevel level = TestScene.Find<GCFriendsOnLevel>("FriendsOnLevel");
		var placed = (List<GameObject>)typeof(GCFriendsOnLevel)
			.GetField("m_friendsList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(level);
		// The copy keeps the original marker objects, so they can still be checked after the live
		// list is cleared.
		var markers = new List<GameObject>(placed);
		Assert.Equal(2, markers.Count);
		Assert.Equal(64, markers[0].transform.position.z);
		Assert.Equal(51, markers[1].transform.position.z);
		Assert.Equal("Bob", markers[1].transform.Find("friend_name").GetComponent<SpriteText>().Text);
		Assert.Equal("7", markers[1].transform.Find("friend_score").GetComponent<SpriteText>().Text);
		Assert.NotNull(markers[1].GetComponentInChildren<Animation>());
		Assert.True(markers[1].activeInHierarchy);

		level.SetFriendOnLevel();
		// A second placement without clearing leaves the count at 2, so markers are not
		// duplicated.
		Assert.Equal(2, placed.Count);
		level.ClearFriendList();
		// Destroyed Unity objects compare as false, so this checks that both markers and any clone
		// left in the scene are gone.
		Assert.False(markers[0] || markers[1] || GameObject.Find("friendOnLevel(Clone)"));
		level.SetFriendOnLevel();
		Assert.Equal(2, placed.Count);
		Assert.Equal(64, placed[0].transform.position.z);
	}

	[Fact]
	public void MusicKeepsOneRandomTrackAndPlaysItOnlyWhenOn()
	{
		TestScene.Load();
		MusicManager music = TestScene.Find<MusicManager>("music");
		Assert.Equal("theme", music.audio.lastPlayed);
		// Music starts near silent and is expected to be at full volume one second later.
		Assert.InRange(music.audio.volume, 0f, 0.1f);
		UnityPlayer.RunSeconds(1);
		Assert.Equal(1f, music.audio.volume);
		Globals.MusicSetting = eToggle.DISABLED;
		Reload();
		// With music disabled, a reloaded level plays nothing.
		Assert.Null(TestScene.Find<AudioSource>("music").lastPlayed);

		Globals.MusicSetting = eToggle.ENABLED;
		UnityEngine.Random.InitState(1);
		var picked = new HashSet<string>();
		for (int i = 0; i < 12; i++)
		{
			var go = new GameObject("tracks");
			// Each manager is built while inactive, so its three clips are in place before it
			// starts.
			go.SetActive(false);
			go.AddComponent<AudioSource>();
			music = go.AddComponent<MusicManager>();
			foreach (string name in new[] { "jump", "pitfall", "sharkbite" })
				music.sounds.Add(Resources.Load<AudioClip>("Sounds/" + name));
			go.SetActive(true);
			// Starting the manager cuts the list down to one clip and plays that clip.
			Assert.Equal(music.sounds[0].name, Assert.Single(music.sounds).name);
			Assert.Equal(music.sounds[0].name, go.audio.lastPlayed);
			picked.Add(go.audio.lastPlayed);
		}
		// Under seed 1, the 12 managers between them pick each of the 3 clips at least once.
		Assert.Equal(3, picked.Count);
	}

	[Fact]
	public void NarrowScreensWidenTheGuiViewWideOnesGrowTheBackgroundAndGuiToggles()
	{
		TestScene.Load();
		Camera gui = TestScene.Find<Camera>("GUI Camera");
		// At 320x480, the GUI camera's size is 5. At 360x640 it is 5 × (320/480) / (360/640) =
		// 5.926, which widens the view for the narrower screen. At 768x1024 the size stays 5 and
		// the background is scaled to 0.75 / (2/3) = 1.125.
		Assert.Equal(5, gui.orthographicSize, 3);
		Assert.Equal(Vector3.one, UnityPlayer.FindPath("Background").transform.localScale);
		Reload(360, 640);
		Assert.Equal(5.926f, TestScene.Find<Camera>("GUI Camera").orthographicSize, 3);
		Assert.Equal(Vector3.one, UnityPlayer.FindPath("Background").transform.localScale);
		Reload(768, 1024);
		gui = TestScene.Find<Camera>("GUI Camera");
		Assert.Equal(5, gui.orthographicSize, 3);
		Assert.Equal(1.125f, UnityPlayer.FindPath("Background").transform.localScale.x, 3);

		// The GUI camera starts on layer 8. Key A switches it to layer 7. A four-finger touch
		// leaves the layer as it is, and a five-finger touch switches it back.
		Assert.Equal(1 << 8, gui.cullingMask);
		UnityPlayer.Key(KeyCode.A);
		Assert.Equal(1 << 7, gui.cullingMask);
		UnityPlayer.Touches(4);
		Assert.Equal(1 << 7, gui.cullingMask);
		UnityPlayer.Touches(5);
		Assert.Equal(1 << 8, gui.cullingMask);
	}

	[Fact]
	public void LandscapeFitsAgainstThreeByTwo()
	{
		TestScene.Load();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		try
		{
			// The ratios are compared with 3:2. At 480x360 the ratio is 1.333, below 1.5, so the
			// size grows to 5 × 1.5 / 1.333 = 5.625 and the scale stays 1. At 1200x600 the ratio
			// is 2, so the size stays 5 and y scales to 2 / 1.5 = 4/3.
			foreach (var (w, h, size, scale) in new[] { (480, 360, 5.625f, 1f), (1200, 600, 5f, 4f / 3) })
			{
				Screen.width = w;
				Screen.height = h;
				var go = new GameObject("gui");
				go.SetActive(false);
				Camera cam = go.AddComponent<Camera>();
				go.AddComponent<GUICamera>().Orientation = eScreenOrientation.Landscape;
				go.AddComponent<ScaleToFit>();
				go.SetActive(true);
				Assert.Equal(size, cam.orthographicSize, 3);
				Assert.Equal(scale, go.transform.localScale.y, 3);
			}
		}
		finally { Screen.orientation = ScreenOrientation.Portrait; }
	}

	[Fact]
	public void PopupShowsTheButtonsOfItsKindAndCallsBackTheAnswer()
	{
		TestScene.Load();
		string answer = null;
		GenericPopup.ShowPopup("Title", "one", "two", "OK", GenericPopup.PopupType.Confirm, s => answer = s);
		Assert.Equal("OK", TestScene.Text("Popup/CC/confirm_button/confirm_text"));
		Assert.Equal("Title", TestScene.Text("Popup/CC/heading"));
		// A Confirm popup offers only its confirm button, labelled with the fourth argument.
		Assert.False(UnityPlayer.Tap("Popup/CC/yes_button") || UnityPlayer.Tap("Popup/CC/no_button"));
		Assert.True(UnityPlayer.Tap("Popup/CC/confirm_button"));
		// Confirm calls back with an empty string and closes the popup.
		Assert.Equal("", answer);
		Assert.False(TestScene.Active("Popup"));

		foreach (string button in new[] { "yes", "no" })
		{
			GenericPopup.ShowPopup("Sure?", "", "", "", GenericPopup.PopupType.YesNo, s => answer = s);
			Assert.False(TestScene.Active("Popup/CC/confirm_button"));
			Assert.True(UnityPlayer.Tap("Popup/CC/" + button + "_button"));
			// A YesNo popup hides confirm and calls back with the name of the button that was
			// tapped.
			Assert.Equal(button, answer);
		}

		answer = null;
		GenericPopup.ShowPopup("Wait", "", "", "", GenericPopup.PopupType.None, s => answer = s);
		// A None popup has no buttons and stays up until HidePopup. Closing it that way never
		// calls the callback.
		Assert.False(UnityPlayer.Tap("Popup/CC/confirm_button") || UnityPlayer.Tap("Popup/CC/yes_button") || UnityPlayer.Tap("Popup/CC/no_button"));
		UnityPlayer.RunSeconds(2);
		Assert.True(TestScene.Active("Popup"));
		GenericPopup.HidePopup();
		Assert.False(TestScene.Active("Popup"));
		Assert.Null(answer);
	}

	[Fact]
	public void FriendRowShowsItsFriendAndAFittedPicture()
	{
		TestScene.Load();
		Globals.eGameState = eGameState.Leaderboard;
		TestScene.Controller.EnableGameState();
		MyFriendData row = TestScene.Find<MyFriendData>("UI/Leaderboard/CC/friend_row");
		var picture = new Texture2D(128, 96);
		picture.SetPixels(Enumerable.Repeat(new Color(0, 1, 0, 1), 128 * 96).ToArray());
		row.SetInfo(2, "Ann", "40", picture);
		Assert.Equal("2", TestScene.Text("UI/Leaderboard/CC/friend_row/index"));
		Assert.Equal("Ann", TestScene.Text("UI/Leaderboard/CC/friend_row/name"));
		Assert.Equal("40", TestScene.Text("UI/Leaderboard/CC/friend_row/score"));
		Texture2D icon = TestScene.Find<UIButton>("UI/Leaderboard/CC/friend_row/image").texture;
		// The icon is made at 50x50, and the 128x96 source is left at its size.
		Assert.Equal((50, 50, 128, 96), (icon.width, icon.height, picture.width, picture.height));
		// The source is solid green, so the icon's centre sample must be fully green.
		Assert.Equal(1f, icon.GetPixelBilinear(0.5f, 0.5f).g);

		string file = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllBytes(file, new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A,
			0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32, 8, 6, 0, 0, 0, 0, 0, 0, 0 });
		// This overload takes a file URI. The frame that follows lets the picture load before the
		// temporary file is deleted.
		row.SetInfo(3, "Bob", "12", new System.Uri(file).AbsoluteUri);
		UnityPlayer.Frame();
		System.IO.File.Delete(file);
		Assert.Equal("Bob", TestScene.Text("UI/Leaderboard/CC/friend_row/name"));
		Assert.Equal("12", TestScene.Text("UI/Leaderboard/CC/friend_row/score"));
		Texture2D shown = TestScene.Find<UIButton>("UI/Leaderboard/CC/friend_row/image").texture;
		// The row shows the picture loaded from the file at its own size of 64 by 32.
		Assert.Equal((64, 32), (shown.width, shown.height));
	}

	[Fact]
	public void CharacterSpeaksEveryTwelveToFifteenSecondsOfPlay()
	{
		TestScene.Load();
		AudioSource voice = TestScene.Find<AudioSource>("MyCharacter");
		// A fixed seed makes the random choice of line and the delay between lines repeat from run
		// to run.
		UnityEngine.Random.InitState(3);
		UnityPlayer.Tap("UI/Menu/TC/bg");
		// The first line must come within 760 frames of starting play.
		for (int i = 0; i < 760 && voice.lastPlayed == null; i++)
			UnityPlayer.Frame();
		for (int n = 0; n < 4; n++)
		{
			Assert.Matches("^boy0[1-4]$", voice.lastPlayed);
			voice.lastPlayed = null;
			// After each line there are 11.9 s of silence, and the next line must come within 160
			// frames. The pattern is checked four times, and every line is one of boy01 to boy04.
			UnityPlayer.RunSeconds(11.9f);
			Assert.Null(voice.lastPlayed);
			for (int i = 0; i < 160 && voice.lastPlayed == null; i++)
				UnityPlayer.Frame();
		}
		Assert.Matches("^boy0[1-4]$", voice.lastPlayed);
	}

	[Fact]
	public void CharacterIsSilentWithSoundOffPausedOrDead()
	{
		TestScene.Load();
		AudioSource voice = TestScene.Find<AudioSource>("MyCharacter");
		UnityPlayer.Tap("UI/Menu/TC/bg");
		Globals.SFXSetting = eToggle.DISABLED;
		// 15.1 s is past the longest gap between lines, so silence here comes from the cause under
		// test.
		UnityPlayer.RunSeconds(15.1f);
		Assert.Null(voice.lastPlayed);

		Globals.SFXSetting = eToggle.ENABLED;
		UnityPlayer.Tap("UI/GamePlay/TC/pause_button");
		UnityPlayer.RunSeconds(30);
		Assert.Null(voice.lastPlayed);

		UnityPlayer.Tap("UI/Pause/bg/resume_button");
		UnityPlayer.Hit("MyCharacter", "shark");
		// The slot is cleared after the hit, because the death itself may play a sound on the same
		// source.
		voice.lastPlayed = null;
		UnityPlayer.RunSeconds(15.1f);
		Assert.Null(voice.lastPlayed);
	}
}
