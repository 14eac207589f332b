/*
 * Shows the last screenshot and the high score kept in Globals, and lets the player go back or
 * share. ShowScreen fills the image and score and starts the image effect. Both back and share set
 * the state to Replay and apply it; share then asks the replay screen to run its share action.
 */
using UnityEngine;

public class PhotoShareScreen : MonoBehaviour , IMenuScreen {
	
	UIButton m_backButton;
	UIButton m_shareButton;
	UIButton m_screenshotImage;
	
	SpriteText m_topScore;
	
	GameController m_gameController;
	
	GameNotificationEffect	m_scaleImageEffect;
	
	private void Awake()
	{
		m_backButton = this.transform.Find("BL/back_button").GetComponent<UIButton>();
		m_shareButton = this.transform.Find("CC/photo_image/share_button").GetComponent<UIButton>();
		m_screenshotImage = this.transform.Find("CC/photo_image/bg_image/image").GetComponent<UIButton>();
		m_topScore = this.transform.Find("CC/high_score").GetComponent<SpriteText>();
		m_scaleImageEffect	= this.transform.Find("CC/photo_image").GetComponent< GameNotificationEffect >();
		
		m_backButton.SetValueChangedDelegate(BackButtonDelegate);
		m_shareButton.SetValueChangedDelegate(ShareButtonDelegate);
		
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}
	public void GoToBackScreen()
	{
		BackButtonDelegate(m_backButton);
	}
	
	public void ShowScreen()
	{
		m_screenshotImage.SetTexture( Globals.ScreenShotTexture );
		// Shows the stored high score, not the score of the last run.
		m_topScore.Text = Globals.HighScore.ToString();
		
		m_scaleImageEffect.Activate( false, delegate() {
		} );
	}
	
	private void BackButtonDelegate( IUIObject obj )
	{
		AudioManager.Play( "buttonclick" );
		Globals.eGameState = eGameState.Replay;
		m_gameController.EnableGameState();
	}
	
	private void ShareButtonDelegate( IUIObject obj )
	{
		AudioManager.Play( "buttonclick" );
		Globals.eGameState = eGameState.Replay;
		m_gameController.EnableGameState();
		
		// Sharing is requested after the state has been switched back to Replay.
		m_gameController.ReplayscreenObj.CallShareButton();
	}
}
