/*
 * In-game HUD holding the pause button. The button and the Escape key both pause the game, so back
 * never leaves gameplay directly.
 */
using UnityEngine;

public class GameplayScreen : MonoBehaviour,IMenuScreen {

	UIButton m_pauseButton;
	GameController m_gameController;
	MusicManager m_musicManager;
	
	// Use this for initialization
	void Awake () {
		
		m_pauseButton = transform.Find("TC/pause_button").GetComponent<UIButton>();
		m_pauseButton.SetValueChangedDelegate(PauseButtonDelegate);

        m_musicManager = GameObject.Find("music").GetComponent<MusicManager>();
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}

    /// <summary>
    /// Switches to the Pause screen and sets Time.timeScale to 0, which stops time-scaled movement
    /// and timers. Whatever resumes play has to restore the time scale.
    /// </summary>
    public void PauseGame()
    {
        Globals.eGameState = eGameState.Pause;
        m_gameController.EnableGameState();
        Time.timeScale = 0;
    }
    
	public void GoToBackScreen(){
		PauseButtonDelegate(m_pauseButton);
	}
	
	void PauseButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
        PauseGame();
	}
}
