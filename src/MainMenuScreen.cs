/*
 * Runs the main menu: Awake caches the character, play and record buttons and the game controller
 * and wires their click handlers. The character and play handlers set Globals.eGameState and ask
 * the controller to apply it. The record button is hidden until OnEnable finds recording
 * supported, and disabling the screen turns the recording option off. Going back asks through an
 * Android dialog whether to quit.
 */
using UnityEngine;

public class MainMenuScreen : MonoBehaviour , IMenuScreen {
	
	UIButton			m_charactersButton;
	UIButton			m_playGameButton;
	UIButton			m_recordVideoButton;
	
	GameController		m_gameController;
	
	
	private void Awake() {
		m_charactersButton	= transform.Find( "BL/character_button" ).GetComponent< UIButton > ();
		m_playGameButton	= transform.Find( "TC/bg" ).GetComponent< UIButton > ();
		m_recordVideoButton	= transform.Find( "BR/video_recording_button" ).GetComponent< UIButton > ();
		m_gameController		= GameObject.Find( "UI" ).GetComponent< GameController >();
		
		m_charactersButton.SetValueChangedDelegate( CharacterButtonDelegate );
		m_playGameButton.SetValueChangedDelegate( PlayGameDelegate );
		m_recordVideoButton.SetValueChangedDelegate( RecordVideoButtonDelegate );
		
		// The record button starts disabled and hidden; OnEnable shows it when recording is supported.
		m_recordVideoButton.controlIsEnabled = false;
		m_recordVideoButton.gameObject .SetActive( false );
		
		// GameObject.Find returns only active objects, so this deactivates the recording object
		// only if it is currently active.
		if( GameObject.Find( "Video_Recording" ) )
			GameObject.Find("Video_Recording").SetActive(false);
	}

	public void GoToBackScreen() {

		AndroidDialog dg = AndroidDialog.Create("Mad Hop", "Are you sure you want to exit?");
        // Quitting happens only when the dialog reports YES; NO leaves the menu as it is.
        dg.OnComplete += OnDialogClose;
	
	}
	
	
	void OnDialogClose(AndroidDialogResult result)
	{
		switch(result){
		 
        case AndroidDialogResult.YES:
		{
			Application.Quit();
			break;
		}
		case AndroidDialogResult.NO:
		{
			break;
		}
		}
	
	}


	void RecordVideoButtonDelegate( IUIObject obj ) {
		AudioManager.Play( "buttonclick" );
		// The button hides itself once the recording option is turned on, and shows again only
		// when OnEnable runs next.
		m_recordVideoButton.gameObject .SetActive( false );
		m_gameController.VideoRecordScreen.EnableRecordingOption( true );
	}

	private void OnEnable() {
		if( Everyplay.IsRecordingSupported() ) {
			m_recordVideoButton.controlIsEnabled = true;
			m_recordVideoButton.gameObject.SetActive( true );
		}
	}
	
	private void OnDisable() {
		m_gameController.VideoRecordScreen.EnableRecordingOption( false );
	}
	
	void CharacterButtonDelegate( IUIObject obj ) {
		AudioManager.Play( "buttonclick" );
		Globals.eGameState = eGameState.CharacterSelection;
		m_gameController.EnableGameState();
	}

	void PlayGameDelegate( IUIObject obj ) {
		AudioManager.Play( "buttonclick" );
		Globals.eGameState = eGameState.GamePlay;
		m_gameController.EnableGameState();
		// Play starts after the state is applied, so the gameplay screen is already selected when
		// play begins.
		m_gameController.PlayGame();
	}
}
