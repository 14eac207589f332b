// Stand-in for the Android native plugin: dialogs, message popups and Google Play sign-in,
// leaderboards and accounts. Everything answers at once and prints what it was asked to do.
using System;
using System.Collections.Generic;

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog
{
	private static AndroidDialog open;
	private string title;

	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidDialog Create(string title, string message) => Create(title, message, "Yes", "No");

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		Console.WriteLine("[AndroidDialog] " + title + ": " + message.Replace('\n', ' ').Trim() + " [" + yes + "/" + no + "]");
		open = new AndroidDialog { title = title };
		return open;
	}

	// Used by the host: answers the open dialog.
	public static bool Answer(bool yes)
	{
		AndroidDialog dialog = open;
		if (dialog == null)
			return false;
		open = null;
		Console.WriteLine("[AndroidDialog] " + dialog.title + ": " + (yes ? "yes" : "no"));
		dialog.OnComplete?.Invoke(yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
		return true;
	}
}

public static class AN_PoupsProxy
{
	public static void showMessage(string title, string message)
	{
		Console.WriteLine("[AN_PoupsProxy] " + title + ": " + message);
	}
}

public class SA_Singleton<T> where T : class, new()
{
	private static T inst;
	public static T instance => inst ??= new T();
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
	public int code;
	public bool IsSuccess => code == 0;
}

public class GooglePlayerTemplate
{
	public string playerId;
	public string name;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void connect() => connect(null);

	public void connect(string account)
	{
		// This always succeeds at once and makes up the player from the account, whereas the
		// plugin connects asynchronously and can report failure through the result event.
		state = GPConnectionState.STATE_CONNECTED;
		GooglePlayManager.instance.player = new GooglePlayerTemplate { playerId = "player", name = account ?? "Player" };
		Console.WriteLine("[GooglePlayConnection] connected" + (account == null ? "" : " as " + account));
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
	}

	public void disconnect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
		Console.WriteLine("[GooglePlayConnection] disconnected");
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
#pragma warning disable 67 // raised by the real plugin only
	public static event Action<string> ActionOAuthTokenLoaded;
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;
#pragma warning restore 67
	public GooglePlayerTemplate player;
	public string loadedAuthToken;
	public List<string> deviceGoogleAccountList = new List<string>();
	private readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public long GetScore(string board) => best.TryGetValue(board, out long score) ? score : 0;

	/// <summary>
	/// Scores are kept only in memory for this run and reach no Google Play leaderboard.
	/// </summary>
	public void SubmitScoreById(string board, long score)
	{
		if (score > GetScore(board))
			best[board] = score;
		Console.WriteLine("[GooglePlayManager] score " + score + " submitted to " + board);
	}

	public void ShowLeaderBoardById(string board)
	{
		Console.WriteLine("[GooglePlayManager] leaderboard " + board + ": best " + GetScore(board));
	}
}

public class GooglePlusAPI : SA_Singleton<GooglePlusAPI>
{
	public void ClearDefaultAccount()
	{
		Console.WriteLine("[GooglePlusAPI] default account cleared");
	}
}
