/*
 * Settings panel with three toggles, for music, sound effects and shadows, each shown by an on and
 * an off image. Awake finds the children, wires the buttons, reads the three Globals settings into
 * bools and shows the matching images. Each press flips its bool, its images and its Global
 * together. Music presses also drive the shared MusicManager, while sound and shadow presses post
 * a notification for listeners. Back and credits switch the game state through GameController.
 */
using UnityEngine;
using System;


public class SettingScreen : MonoBehaviour, IMenuScreen
{
	private UIButton m_musicButton,
		m_sfxButton,
		m_shadowButton,
		m_backButton,
		m_creditButton,
		m_fbLogin;
	
	private GameObject m_musicOnImage,
		m_musicOffImage,
		m_sfxOnImage,
		m_sfxOffImage,
		m_shadowOnImage,
		m_shadowOffImage;

	private GameController m_gameController;
	
	private bool m_bIsMusicEnable,
		m_bIsSFXEnable,
		m_bIsShadowEnable;
	
	private SpriteText m_fbText;
	MusicManager musicManager;
	#region LIFE_CYCLE_DELEGATES
	private void Awake()
	{
		musicManager = GameObject.Find("music").GetComponent<MusicManager>();

		m_musicButton	= transform.Find("CC/music_button").GetComponent<UIButton>();
		m_musicOnImage	= transform.Find("CC/music_button/music_on").gameObject;
		m_musicOffImage	= transform.Find("CC/music_button/music_off").gameObject;
		
		m_sfxButton		= transform.Find("CC/sfx").GetComponent<UIButton>();
		m_sfxOnImage	= transform.Find("CC/sfx/sfx_on").gameObject;
		m_sfxOffImage	= transform.Find("CC/sfx/sfx_off").gameObject;
		
		m_shadowButton	= transform.Find("CC/shadow").GetComponent<UIButton>();
		m_shadowOnImage	= transform.Find("CC/shadow/shadow_on").gameObject;
		m_shadowOffImage= transform.Find("CC/shadow/shadow_off").gameObject;
		
		m_backButton	= transform.Find("BL/back_button_bg").GetComponent<UIButton>();
		m_creditButton	= transform.Find("CC/credits").GetComponent<UIButton>();
		
		m_fbLogin		= transform.Find("CC/fb_login").GetComponent<UIButton>();
		m_fbLogin.SetValueChangedDelegate(FBDelegate);
		
		m_fbText = transform.Find("CC/fb_login/text").GetComponent<SpriteText>();
		
		m_backButton.SetValueChangedDelegate(BackButtonDelegate);
		m_creditButton.SetValueChangedDelegate(CreditButtonDelegate);
		m_musicButton.SetValueChangedDelegate(MusicButtonDelegate);
		m_sfxButton.SetValueChangedDelegate(SFXButtonDelegate);
		m_shadowButton.SetValueChangedDelegate(ShadowButtonDelegate);
		
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
		
		// Convert.ToBoolean on an enum uses its underlying number, so any eToggle value that is
		// not zero reads as enabled.
		m_bIsMusicEnable = Convert.ToBoolean(Globals.MusicSetting);
		m_bIsSFXEnable	=  Convert.ToBoolean(Globals.SFXSetting);
		m_bIsShadowEnable=  Convert.ToBoolean(Globals.ShadowSetting);
		
		SetMusic();
		SetSFX();
		SetShadow();
		
		m_fbLogin.gameObject.SetActive(false);
		
	}
	
	#endregion
	
	public void GoToBackScreen()
	{
		// Gives the back action the same effect as pressing the on-screen back button.
		BackButtonDelegate(m_backButton);
	}
	
	private void Start()
	{
	}
	
	private void OnEnable()
	{
	}
	
	private void FBDelegate(IUIObject obj)
	{
	}
	
	public void SetFB()
	{
	}
	
	
	#region BUTTON_DELEGATES
	private void MusicButtonDelegate(IUIObject obj)
	{
		// The local bool, not Globals, decides the direction, so the two must stay in step; only
		// Awake and this handler assign it.
		if (m_bIsMusicEnable)
		{
			m_bIsMusicEnable = false;
			m_musicOnImage.SetActive(false);
			m_musicOffImage.SetActive(true);
			
			Globals.MusicSetting = eToggle.DISABLED;
			// Stop only starts a fade-out in MusicManager, while Play restarts the clip and fades it
			// in.
			musicManager.Stop ();
		}
		else
		{
			m_bIsMusicEnable = true;
			m_musicOnImage.SetActive(true);
			m_musicOffImage.SetActive(false);
			
			Globals.MusicSetting = eToggle.ENABLED;
			musicManager.Play();
		}
	}
	
	/// <summary>
	/// Only updates the images; MusicManager's own Awake has already started or faded the music
	/// from the same setting.
	/// </summary>
	private void SetMusic()
	{
		if (m_bIsMusicEnable)
		{
			m_musicOnImage.SetActive(true);
			m_musicOffImage.SetActive(false);
		}
		else
		{
			m_musicOnImage.SetActive(false);
			m_musicOffImage.SetActive(true);
		}
	}
	
	private void SFXButtonDelegate(IUIObject obj)
	{
		if (m_bIsSFXEnable)
		{
			m_bIsSFXEnable = false;
			m_sfxOnImage.SetActive(false);
			m_sfxOffImage.SetActive(true);
			Globals.SFXSetting = eToggle.DISABLED;
		}
		else
		{
			m_bIsSFXEnable = true;
			m_sfxOnImage.SetActive(true);
			m_sfxOffImage.SetActive(false);
			Globals.SFXSetting = eToggle.ENABLED;
		}
		
		// Posted after the Global is written, so a listener that reads Globals.SFXSetting sees the
		// new value.
		NotificationCenter.Instance.PostNotification(this, "SFXSound");
	}
	
	private void ShadowButtonDelegate(IUIObject obj)
	{
		m_bIsShadowEnable = !m_bIsShadowEnable;
		SetShadow();
		// The notification comes after this write, so listeners registered for ShadowSetting, such
		// as Shadow, read the updated value.
		Globals.ShadowSetting = m_bIsShadowEnable ? eToggle.ENABLED : eToggle.DISABLED;
		
		NotificationCenter.Instance.PostNotification(this, "ShadowSetting");
	}
	
	
	private void SetSFX()
	{
		if (m_bIsSFXEnable)
		{
			m_sfxOnImage.SetActive(true);
			m_sfxOffImage.SetActive(false);
		}
		else
		{
			m_sfxOnImage.SetActive(false);
			m_sfxOffImage.SetActive(true);
		}
	}
	
	private void SetShadow()
	{
		if (m_bIsShadowEnable)
		{
			m_shadowOnImage.SetActive(true);
			m_shadowOffImage.SetActive(false);
		}
		else
		{
			m_shadowOnImage.SetActive(false);
			m_shadowOffImage.SetActive(true);
		}
	}
	
	
	
	private void BackButtonDelegate(IUIObject obj)
	{
		Globals.eGameState = eGameState.Replay;
		m_gameController.EnableGameState();
	}
	
	private void CreditButtonDelegate(IUIObject obj)
	{
		Globals.eGameState = eGameState.Credits;
		m_gameController.EnableGameState();
		
	}
	#endregion
}
