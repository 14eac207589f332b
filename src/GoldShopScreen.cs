/*
 * Runs the gold store screen. Awake caches the back button and game controller, loads bundle rows
 * from a text resource, treats each child of CC/store as a card, wires each card's buy button and
 * then hides the screen. SetGoldData pairs card i with data row i, so card order and row order
 * must agree. OnEnable starts store setup behind a "Connecting" popup when online, and
 * SetGoldBundlePrice later writes prices and hides that popup. A buy click records the pending
 * bundle and requests the purchase; BuyGoldBundle credits its gold and clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldShopScreen : MonoBehaviour , IMenuScreen{

	public List< GameObject >	goldCardList;
	private List< GoldData > goldDataList;

	// UI Buttons
	//----------------------------------
	UIButton		m_backButton;
	//----------------------------------
	private GoldData m_GoldBundleToBuy;
	private GameController m_gameController;
	
	
	private void Awake() {
		GetAllHandler();
		// Data must be loaded before cards are filled; there must be at least as many data rows as
		// cards, or goldDataList[ i ] throws ArgumentOutOfRangeException.
		ReadDataFromFile();
		goldCardList = new List<GameObject>();
		Transform goldCategory = this.transform.Find( "CC/store" );
		// Enumerating a Transform visits its direct children in hierarchy order, which is the
		// order that SetGoldData matches against file lines.
		foreach( Transform t in goldCategory ) {
			goldCardList.Add( t.gameObject );
		}
		
		for( int i = 0 ; i < goldCardList.Count ; i++ ) {
			goldCardList[ i ].transform.Find( "buy_button" ).GetComponent<UIButton>().SetValueChangedDelegate( BuyGoldDelegate );
		}
		this.gameObject.SetActive( false );
	} 
	
	private void Start() {
		// SetGoldData is queued through Invoke with no delay instead of being called directly
		// inside Start.
		this.Invoke ("SetGoldData" , 0.0f );
	}
		
	public void GoToBackScreen() {
		BackButtonDelegate (m_backButton);
	}

	public void GetAllHandler() {
		
		m_backButton	= transform.Find( "BL/back_button_bg" ).GetComponent< UIButton > ();
		m_backButton.SetValueChangedDelegate( BackButtonDelegate );
		
		m_gameController	= GameObject.Find( "UI" ).GetComponent< GameController >();
	}
	
	private void OnEnable() {
		// Connect with google service, if connection already not connected
		if( Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork  ||
			Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork	) {
			
			// Store setup runs only while not yet initialised; its popup has type None, so it
			// stays up until SetGoldBundlePrice hides it.
			if( !AndroidInAppManager.Instance.isInited ) {
				// Show connecting popup
				GenericPopup.ShowPopup( "Connecting to Store" , "Fetching Price" , "" , "" , GenericPopup.PopupType.None , status => {
				} );
				AndroidInAppManager.Instance.Init();
			}
		}
	}

	/// <summary>
	/// The pending bundle is cleared after crediting, so a second call adds nothing; with no
	/// pending bundle the call does nothing.
	/// </summary>
	public void BuyGoldBundle() {
		// Do gold virtual good buy listner

		if( m_GoldBundleToBuy != null ) {
			m_gameController.ChangeCoinBalance( m_GoldBundleToBuy.GoldValue );	
			m_GoldBundleToBuy = null;
		}
	}
	
	private void ReadDataFromFile() {
		goldDataList = new List< GoldData >();
		TextAsset scriptFile		= ( TextAsset ) Resources.Load( "data/goldshop" );
		string[] words 				= scriptFile.text.Split( '\n' );
		foreach( string s in words ) {
			// Lines containing "#" anywhere are skipped, as are blank ones, including a line
			// holding only "\r" or spaces.
			if( s.Contains( "#" ) || string.IsNullOrWhiteSpace( s ) ) {
				continue;
			}
			// Each line must hold at least three comma-separated fields, e.g. "Small, gold_small,
			// 100" gives name "Small", ID "gold_small" and 100 gold; fewer fields throw
			// IndexOutOfRangeException and a non-integer third field throws FormatException.
			string[] val 			= s.Split( ',' );
			GoldData goldData 		= new GoldData( val[ 0 ].Trim() , val[ 1 ].Trim() , int.Parse( val[ 2 ].Trim() ) );
			goldDataList.Add( goldData );
			
		}	
	}

	/// <summary>
	/// Matching is by position only: card i receives row i's product ID, which BuyGoldDelegate
	/// later reads back from the button.
	/// </summary>
	private void SetGoldData() {
		// Set product id and coins in cards
		for( int i = 0 ; i < goldCardList.Count ; i++ ) {
			// Set product ID in buttons
			goldCardList[ i ].transform.Find( "buy_button" ).GetComponent<CoinsProductID>().ProductID = goldDataList[ i ].ProductID;
			
			// Set total coins in cards
			if( goldDataList[ i ].GoldValue != 0 ) {
				// A gold value of 0 leaves the card's existing label text in place.
				goldCardList[ i ].transform.Find( "total_coins" ).GetComponent<SpriteText>().Text = Globals.GoldSymbol + goldDataList[ i ].GoldValue;
			}
		}
    }
	
	public void SetGoldBundlePrice() {
		// Iterate through all bundle and set there price
		Debug.Log( "============== Point Set Gold Bundle Price called ==============" );
		
		for( int i = 0 ; i < goldCardList.Count ; i++ ) {
			SpriteText spriteText = goldCardList[ i ].transform.Find( "buy_button/price_text" ).GetComponent<SpriteText>();
			
			Debug.Log( "================ Point Product id = " + goldDataList[ i ].ProductID );
			
			// A null or empty price leaves the label's existing text unchanged.
			string productPrice = AndroidInAppManager.Instance.GetProductPrice( goldDataList[ i ].ProductID );
			
			Debug.Log( "================ Product Price = " + productPrice );
			
			if( !string.IsNullOrEmpty( productPrice ) ) {
				spriteText.Text = productPrice;
			}
		}
		
		// Hides whatever popup is open, which ends the "Connecting to Store" popup shown by
		// OnEnable.
		GenericPopup.HidePopup();
	
	
	}
	
	//========================== Delegates ==========================
	private void BuyGoldDelegate( IUIObject obj ) {
		
		// Get product ID from received delegate and get Bundle
		string _productID = obj.gameObject.GetComponent<CoinsProductID>().ProductID;
		// Find returns null when no row has this product ID.
		m_GoldBundleToBuy = goldDataList.Find( a => a.ProductID == _productID );
		
		AudioManager.Play( "buttonclick" );
		
		// Only carrier data or local area network reachability count as online, here and in
		// OnEnable.
		if( Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork  ||
			Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork	) {
		
			// The wait popup has type None, so it remains until HidePopup is called from
			// elsewhere.
			GenericPopup.ShowPopup( "Processing...." , "Please Wait." , "" , "" , GenericPopup.PopupType.None , status => {
				});
			
			AndroidInAppManager.Instance.purchase( m_GoldBundleToBuy.ProductID );
		}
		else {
			// Offline, no purchase is requested, but the looked-up bundle stays set as pending.
			GenericPopup.ShowPopup( "No Internet" , "Please connect To Internet" , "" , "OK" , GenericPopup.PopupType.Confirm , status => {
				AudioManager.Play( "buttonclick" );
				});
		}
	}
	
	private void BackButtonDelegate( IUIObject obj ) {
		
		// Returns to whatever state was current before the shop, then lets the controller switch
		// screens.
		Globals.eGameState = Globals.eLastGameState;
		m_gameController.EnableGameState(); 
	}
}
