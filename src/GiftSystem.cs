using UnityEngine;

/// <summary>
/// The free gift screen, opened from the replay screen once the gift timer has run out. The gift
/// button gives the coins once and restarts the timer.
/// </summary>
public class GiftSystem : MonoBehaviour, IMenuScreen {

	private const int m_iGiftCoins = 20;

	private UIButton m_giftButton;
	private UIButton m_backButton;
	private SpriteText m_giftText;

	private GameController m_gameController;

	#region LIFE_CYCLE_DELEGATES
	private void Awake() {
		m_giftButton	= transform.Find("CC/gift_button").GetComponent<UIButton>();
		m_giftText		= transform.Find("CC/gift_text").GetComponent<SpriteText>();
		m_backButton	= transform.Find("BL/back_button_bg").GetComponent<UIButton>();

		m_giftButton.SetValueChangedDelegate(GiftButtonDelegate);
		m_backButton.SetValueChangedDelegate(BackButtonDelegate);

		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}

	/// <summary>
	/// The button is hidden once the gift is taken, so each opening of the screen shows it again.
	/// </summary>
	private void OnEnable() {
		m_giftButton.gameObject.SetActive(true);
	}
	#endregion

	public void GoToBackScreen() {
		BackButtonDelegate(m_backButton);
	}

	#region BUTTON_DELEGATES
	private void GiftButtonDelegate(IUIObject obj) {
		AudioManager.Play("buttonclick");

		m_gameController.ChangeCoinBalance(m_iGiftCoins);
		m_gameController.ReplayscreenObj.IsGiftReceived = true;
		m_gameController.ReplayscreenObj.ResetGiftTimer();

		m_giftButton.gameObject.SetActive(false);
		m_giftText.Text = Globals.GoldSymbol + m_iGiftCoins.ToString();
	}

	private void BackButtonDelegate(IUIObject obj) {
		AudioManager.Play("buttonclick");
		Globals.eGameState = eGameState.Replay;
		m_gameController.EnableGameState();
	}
	#endregion
}
