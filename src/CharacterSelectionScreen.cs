/*
 * Drives the character selection screen. It shows the nickname of the character being browsed, and
 * either a Play button or an Unlock button with its price. Its three buttons are routed through
 * GameController. Play and a successful purchase both copy Globals.CurrentCharacterFromList into
 * Globals.SelectedCharacter and then reload the scene. If the coin balance cannot cover the price,
 * the player is sent to the gold shop instead. Nothing here refreshes the labels by itself, so
 * SetCharacterInfo must be called whenever the browsed character changes.
 */
using UnityEngine;

public class CharacterSelectionScreen : MonoBehaviour,IMenuScreen {

	UIButton m_backButton;
	UIButton m_playButton;
	UIButton m_unlockButton;
	SpriteText m_unlockPrice;
	
	SpriteText m_selectedCharacterName;

	GameController m_gameController;
	
	void Awake(){
		// Children are found by fixed hierarchy paths. If any of these objects is renamed or
		// moved, Find returns null and Awake throws when GetComponent is called on it.
		m_backButton = transform.Find("BL/back_button_bg").GetComponent<UIButton>();
		m_playButton = transform.Find("BC/play_button").GetComponent<UIButton>();
		m_unlockButton = transform.Find("BC/unlock_button").GetComponent<UIButton>();
		m_unlockPrice = transform.Find("BC/unlock_button/unlock/cost").GetComponent<SpriteText>();
		m_selectedCharacterName = transform.Find("CC/name_text").GetComponent<SpriteText>();
		
		m_backButton.SetValueChangedDelegate(BackButtonDelegate);
		m_playButton.SetValueChangedDelegate(PlayButtonDelegate);
		m_unlockButton.SetValueChangedDelegate(UnlockButtonDelegate);
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
		
	}

	/// <summary>
	/// GameController calls this for the Escape key through IMenuScreen. It behaves exactly like
	/// pressing the back button, including the click sound.
	/// </summary>
	public void GoToBackScreen(){
		BackButtonDelegate(m_backButton);
	}
	
	void BackButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		Globals.eGameState = eGameState.Menu;
		m_gameController.EnableGameState();
	}
	
	void PlayButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		Globals.SelectedCharacter = Globals.CurrentCharacterFromList;
		m_gameController.Replay();
	}

	void UnlockButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		int price = CharacterShopManager.Instance.GetCharacterPrice(Globals.CurrentCharacterFromList);
		// Example: with a balance of 250 and a price of 100, the check passes.
		// ChangeCoinBalance(-100) leaves 150, the character is saved as owned and becomes the
		// selected one, and the scene reloads. With a balance of 80, no coins move and
		// CharacterSelection is recorded as the last state before the gold shop opens.
		if(m_gameController.CoinBalance >= price)
		{
			m_gameController.ChangeCoinBalance(price * -1);
			CharacterShopManager.Instance.BuyCharacter(Globals.CurrentCharacterFromList);
			Globals.SelectedCharacter = Globals.CurrentCharacterFromList;
			m_gameController.Replay();
		}else {
			Globals.eLastGameState = eGameState.CharacterSelection;
			Globals.eGameState = eGameState.GoldShop;
			m_gameController.EnableGameState();
		}
	}
	
	public void SetCharacterInfo()
	{
		m_selectedCharacterName.Text = CharacterShopManager.Instance.GetCharacterNickName(Globals.CurrentCharacterFromList);
		if(CharacterShopManager.Instance.OwnedCharacterList.Contains(Globals.CurrentCharacterFromList))
		{
			m_playButton.gameObject.SetActive(true);
			m_unlockButton.gameObject.SetActive(false);
		}else
		{
			m_playButton.gameObject.SetActive(false);
			m_unlockButton.gameObject.SetActive(true);
			int price = CharacterShopManager.Instance.GetCharacterPrice(Globals.CurrentCharacterFromList);
			m_unlockPrice.Text = Globals.GoldSymbol + price.ToString();
		}			
	}

}
