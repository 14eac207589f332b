using UnityEngine;

/// <summary>
/// State shared by every screen. The settings and the high score are kept in PlayerPrefs, so they
/// outlive a scene reload; the fields are kept only while the program runs.
/// </summary>
public static class Globals {

	#region Fields
	public static eGameState eGameState;
	public static eGameState eLastGameState;
	public static Texture2D ScreenShotTexture;
	public static string CurrentCharacterFromList;

	public const string GoldSymbol = "~";
	public const string GooglePlayPackageName = "YOUR_PACKAGE_NAME";
	#endregion

	#region Stored settings
	public static int HighScore {
		get { return PlayerPrefs.GetInt("HighScore", 0); }
		set { PlayerPrefs.SetInt("HighScore", value); }
	}

	/// <summary>
	/// "Boy" is the first line of data/character.txt, the character owned from the start.
	/// </summary>
	public static string SelectedCharacter {
		get { return PlayerPrefs.GetString("SelectedCharacter", "Boy"); }
		set { PlayerPrefs.SetString("SelectedCharacter", value); }
	}

	public static eToggle MusicSetting {
		get { return GetToggle("MusicSetting"); }
		set { PlayerPrefs.SetInt("MusicSetting", (int)value); }
	}

	public static eToggle SFXSetting {
		get { return GetToggle("SFXSetting"); }
		set { PlayerPrefs.SetInt("SFXSetting", (int)value); }
	}

	public static eToggle ShadowSetting {
		get { return GetToggle("ShadowSetting"); }
		set { PlayerPrefs.SetInt("ShadowSetting", (int)value); }
	}
	#endregion

	/// <summary>
	/// A toggle never stored reads as ENABLED.
	/// </summary>
	private static eToggle GetToggle(string key) {
		return (eToggle)PlayerPrefs.GetInt(key, (int)eToggle.ENABLED);
	}
}
