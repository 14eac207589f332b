/*
 * Credits screen. Its back button, or the Escape key through GoToBackScreen, plays a click and
 * returns to the Settings screen rather than to the main menu.
 */
using UnityEngine;

public class CreditScreen : MonoBehaviour ,IMenuScreen{

	UIButton m_backButton;
	GameController m_gameController;
	
	// Use this for initialization
	void Awake () {
		m_backButton = transform.Find("BL/back_button_bg").GetComponent<UIButton>();
		m_backButton.SetValueChangedDelegate(BackButtonDelegate);
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}

	public void GoToBackScreen(){
		BackButtonDelegate(m_backButton);
	}
	
	void BackButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		Globals.eGameState = eGameState.Settings;
		m_gameController.EnableGameState();
	}
}
