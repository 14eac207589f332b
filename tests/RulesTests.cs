/*
 * Checks game rules outside the replay screen: the character shop reads its data file and keeps
 * purchases in PlayerPrefs, and the shadow notification reaches the light. It also checks that the
 * fade effect times its callback and that sound effects follow the SFX setting.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void CharacterShopReadsTheDataAndKeepsWhatIsBought()
	{
		// Saved with CRLF endings and blank lines.
		TextAsset data = Resources.Load<TextAsset>("data/character");
		string text = data.text;
		data.text = text.Replace("\n", "\r\n\r\n");
		TestScene.Load();
		CharacterShopManager shop = CharacterShopManager.Instance;
		// The text is restored only after the shop instance exists, so the shop has already parsed
		// the altered text and later tests get the original.
		data.text = text;
		Assert.Equal("Kungfu Panda", shop.GetCharacterNickName("Kungfupanda"));
		Assert.Equal(100, shop.GetCharacterPrice("Thor"));
		Assert.Equal(0, shop.GetCharacterPrice("Boy"));
		Assert.Equal(new[] { "Boy" }, shop.OwnedCharacterList);

		shop.BuyCharacter("Thor");
		Assert.Equal("Thor", PlayerPrefs.GetString("CharacterPurchased_Thor"));
		// Clearing the private static instance makes Instance build a new shop, which has to read
		// ownership back from PlayerPrefs.
		typeof(CharacterShopManager).GetField("m_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		Assert.Contains("Thor", CharacterShopManager.Instance.OwnedCharacterList);
		Assert.DoesNotContain("Hulk", CharacterShopManager.Instance.OwnedCharacterList);
	}

	[Fact]
	public void ShadowNoticeReachesTheLightAndPassesOverDestroyedObservers()
	{
		TestScene.Load();
		// The second load leaves the first load's observers destroyed, so the notification below
		// must pass over them and still reach the live light.
		TestScene.Load();
		Light light = TestScene.Find<Light>("Directional light");
		Assert.Equal(LightShadows.Hard, light.shadows);

		Globals.ShadowSetting = eToggle.DISABLED;
		NotificationCenter.Instance.PostNotification(null, "ShadowSetting");
		Assert.Equal(LightShadows.None, light.shadows);
	}

	[Fact]
	public void NotificationEffectCallsBackAfterItsDurationAndHidesOnlyWhenAsked()
	{
		TestScene.Load();
		GameNotificationEffect effect = TestScene.Find<GameNotificationEffect>("UI/fadein_white");
		int calls = 0;
		effect.Activate(false, () => calls++);
		UnityPlayer.RunSeconds(0.46f);
		Assert.Equal(0, calls);
		// The callback fires between 0.46 and 0.52 s, and passing false keeps the effect's object
		// active.
		UnityPlayer.RunSeconds(0.06f);
		Assert.Equal(1, calls);
		Assert.True(effect.gameObject.activeSelf);

		effect.Activate(() => calls++);
		UnityPlayer.RunSeconds(0.52f);
		Assert.Equal(2, calls);
		// The one-argument overload hides the object once its callback has run.
		Assert.False(effect.gameObject.activeSelf);
	}

	[Fact]
	public void SoundEffectsAreSilentWhileSwitchedOff()
	{
		TestScene.Load();
		AudioSource source = TestScene.Find<AudioSource>("AudioManager");
		Globals.SFXSetting = eToggle.DISABLED;
		// The setting is checked at each call, so switching it back on takes effect at once.
		AudioManager.Play("jump");
		Assert.Null(source.lastPlayed);

		Globals.SFXSetting = eToggle.ENABLED;
		AudioManager.Play("jump");
		Assert.Equal("jump", source.lastPlayed);
	}
}
