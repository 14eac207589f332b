using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the GamePlay level afresh for a test: stored prefs, time scale, screen, network, the
/// game's singletons and the stand-ins' test settings are set back first.
/// </summary>
public static class TestScene
{
	public static void Load()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Screen.width = 320;
		Screen.height = 480;
		Application.internetReachability = NetworkReachability.NotReachable;
		Globals.eGameState = eGameState.Menu;
		Reset(typeof(CharacterShopManager), "m_instance", null);
		Reset(typeof(AndroidInAppManager), "m_instance", null);
		Reset(typeof(ReplayScreen), "m_iRateUsCount", 0);
		VideoRecordingScreen.IsRecordingStarted = false;
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		InAppBilling.AnswerPaid(false);
		AndroidDialog.Answer(false);
		Social.Clear();
		UnityPlayer.LoadLevel("GamePlay");
		UnityPlayer.Frame();
	}

	static void Reset(System.Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	public static T Find<T>(string path)
	{
		return UnityPlayer.FindPath(path).GetComponent<T>();
	}

	public static string Text(string path)
	{
		return Find<SpriteText>(path).Text;
	}

	public static bool Active(string path)
	{
		return UnityPlayer.FindPath(path).activeInHierarchy;
	}

	/// <summary>
	/// What the game and the stand-ins print while the action runs.
	/// </summary>
	public static string Printed(System.Action act)
	{
		System.IO.TextWriter was = System.Console.Out;
		var into = new System.IO.StringWriter();
		System.Console.SetOut(into);
		try { act(); } finally { System.Console.SetOut(was); }
		return into.ToString();
	}

	public static GameController Controller
	{
		get { return Find<GameController>("UI"); }
	}

	/// <summary>
	/// Plays, jumps onto a platform that many units ahead of the start (0.5 s of charge is 4), and
	/// dies to a shark; the replay or photo screen is up when this returns.
	/// </summary>
	public static void Die(float hold = 0.5f)
	{
		UnityPlayer.Tap("UI/Menu/TC/bg");
		UnityPlayer.Hold(hold);
		UnityPlayer.RunSeconds(0.8f);
		UnityPlayer.Hit("MyCharacter", "platform");
		UnityPlayer.Hit("MyCharacter", "shark");
		UnityPlayer.RunSeconds(1.6f);
	}
}
