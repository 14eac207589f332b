/*
 * Runs the pause menu. PauseGame switches the state to Pause, applies it and freezes time. Resume
 * and back restore a time scale of 1.2 and return to gameplay, while the menu button restores that
 * scale and asks the controller to replay.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour , IMenuScreen{
	
	//..........................................
	// UI Buttons
	private UIButton		m_menuButton;
	private UIButton		m_resumeButton;
	//..........................................
	
	private const float		m_timeScaleFactor	= 1.2f;
	
	// Controllers
	private GameController	m_gameController;
	private MusicManager	m_musicManager;
	
	private void Awake() {
		m_resumeButton		= transform.Find( "bg/resume_button" ).GetComponent< UIButton > ();
		m_menuButton		= transform.Find( "bg/menu_button" ).GetComponent< UIButton > ();
		
		m_resumeButton.SetValueChangedDelegate( PlayGameButtonDelegate );
		m_menuButton.SetValueChangedDelegate( MainMenuButtonDelegate );
		
		m_musicManager		= GameObject.Find( "music" ).GetComponent< MusicManager > ();
		m_gameController	= GameObject.Find( "UI" ).GetComponent< GameController > ();
	}
	
	//===============================================
	
	public void PauseGame() {
		Globals.eGameState = eGameState.Pause;
		m_gameController.EnableGameState();
		// The time scale is zeroed after the state change, so time-scaled motion stops while the
		// pause screen shows.
		Time.timeScale = 0;
	}
	
	public void GoToBackScreen() {
		PlayGameButtonDelegate( m_resumeButton );
	}
	
	//===============================================

	private void PlayGameButtonDelegate( IUIObject obj ) {
		AudioManager.Play( "buttonclick" );
		// Play resumes at 1.2, not 1, so time-scaled motion runs 20% faster than real time.
		Time.timeScale = m_timeScaleFactor;
		
		Globals.eGameState = eGameState.GamePlay;
		m_gameController.EnableGameState();
	}

	private void MainMenuButtonDelegate( IUIObject obj ) {
		// The time scale is restored before Replay; this handler plays no click sound and leaves
		// the state change to Replay.
		Time.timeScale = m_timeScaleFactor;
		m_gameController.Replay();
	}

	//===============================================
}
