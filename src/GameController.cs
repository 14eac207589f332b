/*
 * Central UI controller. It owns every screen root under the UI object, switches them according to
 * Globals.eGameState, and holds the run score, the persisted coin balance and the scene reload.
 * Other screens set Globals.eGameState and then call EnableGameState. That method shows the
 * matching root, hides the others and records the screen that should receive the Escape key. A
 * finished run goes through ShowReplay, which later submits the score, updates the high score, and
 * opens either the photo share screen or the replay screen. The root fields are null until Start
 * runs, so EnableGameState and the screen properties can only be used after it.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    MyCharacterController playerCharacter;
	GameNotificationEffect fadeInWhite;
    GameNotificationEffect fadeOutWhite;
	GameNotificationEffect companyLogo;
	IsomatricCamera cam;
	private GameObject menu;
	private GameObject character;
	private GameObject gameplay;
	private GameObject pause;
	private GameObject replay;
	private GameObject goldshop;
	private GameObject credits;
	private GameObject settings;
	private GameObject leaderboard;
	private GameObject screenshot;
	private GameObject buyGold;
	private GameObject giftSystem;
    private GameObject photoshare;
    private GameObject goldenGiftSystem;
    
    FriendOnLevel m_friendOnLevel;
    
	
	/// <summary>
	/// Score label on the gameplay screen, written by PlayGame and AddScore.
	/// </summary>
	SpriteText stScore;
	/// <summary>
	/// Best score of the current run. AddScore can only raise it.
	/// </summary>
	private int currentScore;
    /// <summary>
    /// Cache of the stored balance. Both CoinBalance and ChangeCoinBalance reread PlayerPrefs
    /// before using it, so the stored value is the one that counts.
    /// </summary>
    private int coin_bal;
    /// <summary>
    /// Coin label under BuyGold, written with a '~' prefix at Start and on every ChangeCoinBalance.
    /// </summary>
    SpriteText stCoins;

    private string tempSelectedCharacter;

    MusicManager mm;

	private int characterCost = 100;

    public VideoRecordingScreen VideoRecordScreen;

    ParticleSystem newHighScoreVFX;

    /// <summary>
    /// Screen that receives the Escape key. Start sets it to the main menu, and EnableGameState
    /// replaces it for most states.
    /// </summary>
    private IMenuScreen m_currentMenuScreen;

    void Start(){
        // Every lookup here is by object name or child path. A renamed object makes Start throw at
        // that lookup and leaves the later fields unset.
        playerCharacter = GameObject.Find("MyCharacter").GetComponent<MyCharacterController>();
        cam = GameObject.Find("IsomatricCamera").GetComponent<IsomatricCamera>();
        mm = GameObject.Find("music").GetComponent<MusicManager>();
		fadeInWhite = transform.Find("fadein_white").GetComponent<GameNotificationEffect>();
		fadeOutWhite = transform.Find("fadeout_white").GetComponent<GameNotificationEffect>();
        stCoins = transform.Find("BuyGold/TR/currency_bal").GetComponent<SpriteText>();
        // CoinBalance reads PlayerPrefs, so the label shows 100 on a first run when no balance is
        // stored.
        stCoins.Text = "~" + CoinBalance.ToString();
		
		// Menu and BuyGold are left as the scene has them; every other root is hidden.
		menu = transform.Find("Menu").gameObject;
		character = transform.Find("Character").gameObject;
		character.SetActive(false);
		gameplay = transform.Find("GamePlay").gameObject;
		stScore= transform.Find("GamePlay/TL/score").GetComponent<SpriteText>();
		gameplay.SetActive(false);
		pause = transform.Find("Pause").gameObject;
		pause.SetActive(false);
		replay = transform.Find("Replay").gameObject;
		replay.SetActive(false);
		goldshop = transform.Find("GoldShop").gameObject;
		goldshop.SetActive(false);
		credits = transform.Find("Credits").gameObject;
		credits.SetActive(false);
		settings= transform.Find("Settings").gameObject;
		settings.SetActive(false);
        leaderboard = transform.Find("Leaderboard").gameObject;
        leaderboard.SetActive(false);
		screenshot = transform.Find("Screenshot").gameObject;
		screenshot.SetActive(false);
		giftSystem = transform.Find("GiftSystem").gameObject;
		giftSystem.SetActive(false);
        photoshare = transform.Find("PhotoShare").gameObject;
        photoshare.SetActive(false);
        goldenGiftSystem = transform.Find("GoldenGiftSystem").gameObject;
        goldenGiftSystem.SetActive(false);
        buyGold = transform.Find("BuyGold").gameObject;

        // The high score effect is outside the UI hierarchy, so it is found by its global name
        // rather than under this transform.
        newHighScoreVFX = GameObject.Find("NewHighScoreVFX").particleSystem;

        // Escape goes to the main menu until the first EnableGameState call.
        m_currentMenuScreen = MainMenuScreenObj;
        // FadeToGame is scheduled by name one second after Start. Renaming that method breaks the
        // Invoke without any compile error.
        Invoke("FadeToGame", 1.0f);
        
    }


    void FadeToGame()
    {
        // Nothing runs when this fade ends.
        fadeOutWhite.Activate(delegate {
        });
    }

    void Update()
    {
        // GetKeyUp fires once, on release. Android's back button is reported as Escape, so both
        // reach the current screen's GoToBackScreen.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            m_currentMenuScreen.GoToBackScreen();
        }
    }

    public void PlayGame(){
		 // Each call turns the player another 180 degrees around Y, so two calls leave it facing
		 // the original way.
		 playerCharacter.transform.Rotate(new Vector3(0,180,0));
		 stScore.Text=currentScore.ToString();
		// The top label joins "TOP ", the string form of an orange Color and the high score, and
		// SpriteText receives that whole string as its text.
		transform.Find("GamePlay/TL/top_score").GetComponent<SpriteText>().Text = "TOP "+new Color(1.0f, 0.7f, 0.0f, 1.0f)+Globals.HighScore.ToString();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only a pause during gameplay opens the pause screen. Resuming the app (pauseStatus
        // false), or pausing on any other screen, does nothing here.
        if (pauseStatus && Globals.eGameState == eGameState.GamePlay)
        {
            pause.GetComponent<PauseScreen>().PauseGame();
        }
    }

    public void Revive(){
		// Continues the current run. The player is revived, the camera's last position is reset,
		// and the gameplay screen returns with currentScore kept.
		playerCharacter.Revive();
		cam.ResetLastPos();

		
		Globals.eGameState = eGameState.GamePlay;
		EnableGameState();
	}
	
	public void Replay()
    {
		// The scene is reloaded only in the fade's completion callback, so the white fade plays to
		// its end first. The GamePlay scene must be in the build settings for LoadLevel to find it
		// by name.
		fadeInWhite.Activate(false, delegate {
			Application.LoadLevel("GamePlay");
		});
		
	}
	 
    /// <summary>
    /// Delays the end-of-run screen by time seconds, 1.5 by default. DisplayReplayScreen is invoked
    /// by name.
    /// </summary>
    public void ShowReplay(float time = 1.5f)
    {
		Invoke("DisplayReplayScreen",time);
	}
	
	void DisplayReplayScreen()
	{
		// Transform.Find locates this child even while the Replay root is still inactive, so the
		// label is filled before the screen is shown.
		transform.Find("Replay/TL/score").GetComponent<SpriteText>().Text = currentScore.ToString();
		// The score is submitted only while connected to Google Play. Nothing is queued for later.
		if(MyGooglePlayManager.Instance.IsConnectedToGooglePlay)
		{
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_LEADERBOARD_ID", currentScore);
		}
		
		// A tie with the high score does not count as a new high score. Example: with HighScore
		// 40, a currentScore of 52 plays the effect, stores 52 and opens the photo share screen. A
		// currentScore of 40 opens the replay screen.
		if(currentScore > Globals.HighScore)
		{
            newHighScoreVFX.Play();
            AudioManager.Play("highscore_win");
			Globals.HighScore=currentScore;
            Globals.eGameState = eGameState.PhotoShare;
            EnableGameState();
		}
        else
        {
            Globals.eGameState = eGameState.Replay;
            EnableGameState();
        }
        // This is written after the branch, so it already shows a new high score.
        transform.Find("Replay/TL/top_score").GetComponent<SpriteText>().Text = "TOP " + new Color(1.0f, 0.7f, 0.0f, 1.0f) + Globals.HighScore.ToString();
		
    }

    public void AddScore(int val){
        // The argument is taken as a total, not an increment, and the larger value is kept. With
        // currentScore 12, AddScore(10) leaves 12 and AddScore(15) makes it 15.
        if (val <= currentScore)
        {
            val = currentScore;
        }
        else
        {
            currentScore = val;
        }
        
		stScore.Text = currentScore.ToString();
    }

    /// <summary>
    /// Reads PlayerPrefs on every access, using 100 when no balance is stored, and refreshes the
    /// coin_bal cache.
    /// </summary>
    public int CoinBalance
    {
        get
        {
            coin_bal = PlayerPrefs.GetInt("CoinBalance", 100);
            return coin_bal;
        }
    }

    /// <summary>
    /// Adds val, which may be negative, to the stored balance, saves it and updates the label; a
    /// purchase passes -price. No lower bound is applied here, so callers check the balance first,
    /// as CharacterSelectionScreen does.
    /// </summary>
    public void ChangeCoinBalance(int val)
    {
        coin_bal = PlayerPrefs.GetInt("CoinBalance", 100);
         coin_bal = coin_bal + val;
         PlayerPrefs.SetInt("CoinBalance", coin_bal);
        stCoins.Text = "~" + coin_bal.ToString();
    }
    
    /// <summary>
    /// Shows the root for Globals.eGameState, hides the others, and points the Escape handler at
    /// that screen's component. BuyGold is switched on first. The ScreenShot, GiftScreen and
    /// GoldenGiftScreen cases switch it off again, so the coin bar shows in every other state. That
    /// includes an unlisted state, where the default case changes nothing else.
    /// </summary>
    public void EnableGameState()
    {
        buyGold.SetActive(true);
        switch (Globals.eGameState)
        {
            case eGameState.Menu:
                {
                    menu.SetActive(true);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = MainMenuScreenObj;
                }
                break;
            case eGameState.CharacterSelection:
                {
                    menu.SetActive(false);
                    character.SetActive(true);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = CharacterSelectionScreenObj;
                }
                break;
            case eGameState.GamePlay:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(true);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = GameplayScreenObj;
                }
                break;
            case eGameState.Pause:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(true);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = PauseScreenObj;
                }
                break;
            case eGameState.Replay:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(true);
                    // ShowScreen runs right after the root is activated, on every switch to
                    // Replay. The PhotoShare case does the same for its own screen.
                    ReplayscreenObj.ShowScreen();
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = ReplayscreenObj;
                }
                break;
            case eGameState.GoldShop:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(true);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = GoldShopObj;
                }
                break;
            case eGameState.Credits:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(true);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = CreditScreenObj;
                }
                break;
            case eGameState.Settings:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(true);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = SettingScreenObj;
                }
                break;
            // Leaderboard and ScreenShot leave m_currentMenuScreen unchanged, so Escape still goes
            // to the screen that was shown before them.
            case eGameState.Leaderboard:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(true);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                }
                break;
            case eGameState.ScreenShot:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(true);
                    // ScreenShot also hides BuyGold, leaving the screenshot root as the only one
                    // of these that is visible.
                    buyGold.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                }
                break;
            case eGameState.GiftScreen:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    buyGold.SetActive(false);
                    giftSystem.SetActive(true);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = GiftSystemObj;
                }
                break;
            case eGameState.GoldenGiftScreen:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    buyGold.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(false);
                    goldenGiftSystem.SetActive(true);
                    m_currentMenuScreen = GoldenGiftBoxObj;
                }
                break;
            case eGameState.PhotoShare:
                {
                    menu.SetActive(false);
                    character.SetActive(false);
                    gameplay.SetActive(false);
                    pause.SetActive(false);
                    replay.SetActive(false);
                    goldshop.SetActive(false);
                    credits.SetActive(false);
                    settings.SetActive(false);
                    leaderboard.SetActive(false);
                    screenshot.SetActive(false);
                    giftSystem.SetActive(false);
                    photoshare.SetActive(true);
                    PhotoShareScreenObj.ShowScreen();
                    goldenGiftSystem.SetActive(false);
                    m_currentMenuScreen = PhotoShareScreenObj;
                }
                break;
            default:
                break;
        }      

    }

    /// <summary>
    /// These properties call GetComponent on each access instead of caching the result. Each
    /// returns null if its root has no such component.
    /// </summary>
    public CharacterSelectionScreen CharacterSelectionScreenObj
    {
        get {
             return character.GetComponent<CharacterSelectionScreen>();
        }
    }

    public GiftSystem GiftSystemObj
    {
        get
        {
            return giftSystem.GetComponent<GiftSystem>();
        }
    }

    public GoldenGiftbox GoldenGiftBoxObj
    {
        get
        {
            return goldenGiftSystem.GetComponent<GoldenGiftbox>();
        }
    }

    public MainMenuScreen MainMenuScreenObj
    {
        get
        {
            return menu.GetComponent<MainMenuScreen>();
        }
    }

    public CreditScreen CreditScreenObj
    {
        get
        {
            return credits.GetComponent<CreditScreen>();
        }
    }

    public GameplayScreen GameplayScreenObj
    {
        get
        {
            return gameplay.GetComponent<GameplayScreen>();
        }
    }

    public PauseScreen PauseScreenObj
    {
        get
        {
            return pause.GetComponent<PauseScreen>();
        }
    }

    public GoldShopScreen GoldShopObj
    {
        get
        {
            return goldshop.GetComponent<GoldShopScreen>();
        }
    }

    public SettingScreen SettingScreenObj
    {
        get
        {
            return settings.GetComponent<SettingScreen>();
        }
    }

    public LeaderboardScreen LeaderBoardScreenObj
    {
        get
        {
            return leaderboard.GetComponent<LeaderboardScreen>();
        }
    }

    public FriendOnLevel FriendOnLevelObj
    {
        get
        {
            return m_friendOnLevel;
        }
    }

    public ReplayScreen ReplayscreenObj
    {
        get
        {
            return replay.GetComponent<ReplayScreen>();
        }
    }
	
	public PhotoShareScreen PhotoShareScreenObj
    {
        get
        {
            return photoshare.GetComponent<PhotoShareScreen>();
        }
    }

    /// <summary>
    /// Read-only view of the run's best score for other screens.
    /// </summary>
    public int CurrentScore
    {
        get
        {
            return currentScore;
        }
    }

}
