/*
 * Shows one shared popup in the scene and reports which button closed it. Awake caches the popup
 * object and its child widgets in static fields, so the static ShowPopup and HidePopup can be
 * called from anywhere once this component has awoken. ShowPopup stores the type and callback,
 * activates the popup, fills the texts, hides every button and then shows only the ones for that
 * type. The wired button handlers first close the popup and then call the stored callback with ""
 * for confirm, "yes" or "no". A popup of type None shows no button, so it stays up until HidePopup
 * or another ShowPopup is called.
 */
using System;
using UnityEngine;


//===============================================
//===============================================
//===============================================
// Generic Popup Class

public class GenericPopup : MonoBehaviour 
{
    #region Members:

    /// <summary>
    /// These fields are static, so every GenericPopup instance shares them and the last Awake to
    /// run overwrites them.
    /// </summary>
    private static SpriteText           m_title;
    private static SpriteText           m_msg1;
    private static SpriteText           m_msg2;
    private static SpriteText           m_confirmText;
    private static UIButton             m_confirmButton;
    private static UIButton             m_yesButton;
    private static UIButton             m_noButton;
    /// <summary>
    /// Type and callback describe only the popup now shown; a new ShowPopup replaces both, and the
    /// earlier callback is dropped without being called.
    /// </summary>
    private static PopupType            m_popupType;
    private static Action< string >     m_callback;

    /// <summary>
    /// Stays null until Awake runs, and ShowPopup checks it to tell whether the popup exists yet.
    /// </summary>
    public static GameObject            m_gameObject;

    #endregion

    #region Unity Methods:
    /// <summary>
    /// transform.Find returns null for a missing child path, so a renamed child makes the
    /// GetComponent call after it throw NullReferenceException.
    /// </summary>
    void Awake()
    {
        // Initialize popup component gameobject
        m_gameObject                =   this.gameObject;

        // Initialize UIButton components of popup
        m_confirmButton             =   transform.Find( "CC/confirm_button"     ).GetComponent< UIButton   > ();
        m_yesButton                 =   transform.Find( "CC/yes_button"         ).GetComponent< UIButton   > ();
        m_noButton                  =   transform.Find( "CC/no_button"          ).GetComponent< UIButton   > ();

        // Initialize SpriteText components of popup
        m_title                     =   transform.Find( "CC/heading"            ).GetComponent< SpriteText > ();
        m_msg1                      =   transform.Find( "CC/msg1"               ).GetComponent< SpriteText > ();
        m_msg2                      =   transform.Find( "CC/msg2"               ).GetComponent< SpriteText > ();

        // Initialize Confirm button text component
        m_confirmText               =   transform.Find( "CC/confirm_button/confirm_text" ).GetComponent<SpriteText> ();

        // Initialize UIbutton's corresponding callback delegates( OnClick() )
        m_confirmButton.SetValueChangedDelegate                     (ConfirmButtonDelegate );
        // The no and yes handlers pass "no" and "yes" to the stored callback, while the confirm
        // handler passes an empty string.
        m_yesButton    .SetValueChangedDelegate                     (YesButtonDelegate     );
        m_noButton     .SetValueChangedDelegate                     (NoButtonDelegate      );

        // Close popup
        ClosePopup();
    }

    #endregion


    #region Private Methods:

    //===============================================
    // Close button callback delegate

    void CloseButtonDelegate (IUIObject obj)
    {
        // Clicks are ignored while the type is None, so a wait popup cannot be closed by this
        // handler.
        if( m_popupType != PopupType.None )
        {
            AudioManager.Play( "buttonclick" );

            ClosePopup();
        }
    }


    //===============================================
    // Disable popup

    static void ClosePopup()
    {
        // Hiding the buttons as well as the root means nothing from the last popup stays visible
        // when the root is activated again.
        m_confirmButton.gameObject  .SetActive( false );
        m_yesButton    .gameObject  .SetActive( false );
        m_noButton     .gameObject  .SetActive( false );

        m_gameObject.SetActive         ( false );
    }


    //===============================================
    // Confirm button callback delegate

    void ConfirmButtonDelegate (IUIObject obj)
    {
        // Close popup
        ClosePopup();

        // Invoke callback, if not null
	    if (m_callback != null)
			m_callback( "" );
    }

    //===============================================
    // Buy button callback delegate

    void BuyButtonDelegate( IUIObject obj )
    {
        // Close popup
        ClosePopup();

        // Invoke callback, if not null
	    if (m_callback != null)
			m_callback( "" );
    }


    //===============================================
    // Yes button callback delegate

    void YesButtonDelegate (IUIObject obj)
    {
        // Close popup
        ClosePopup();

        // Invoke callback, if not null
	    if (m_callback != null)
			m_callback("yes");
    }

    //===============================================
    // No button callback delegate

    void NoButtonDelegate (IUIObject obj)
    {
        // Close popup
        ClosePopup();

        // Invoke callback, if not null
	    if (m_callback != null)
			m_callback("no");
    }


    #endregion


    #region Public Methods:

    //===============================================

    public static void ShowPopup (string title, string msg1, string msg2, string buttonCaption, PopupType type, Action< string > callback, bool showArrow = false )
    {
        // Before any Awake has run there is no popup to show, so the call is dropped silently and
        // the callback is never invoked.
        if( m_gameObject == null )
        {
            return;
        }

        // Initialize popup
        m_popupType = type;
        // Each button handler closes the popup before it calls this callback, so a callback that
        // opens another popup leaves that new popup visible.
        m_callback  = callback;
        
        // Activate popup
        m_gameObject    .SetActive( true  );

        // Update title and message Texts
        m_title.Text = title;
        m_msg1 .Text = msg1;
        m_msg2 .Text = msg2;


        // Disable all buttons
        m_confirmButton.gameObject  .SetActive( false );
        m_yesButton    .gameObject  .SetActive( false );
        m_noButton     .gameObject  .SetActive( false );


        // Enable respective type of buttons
        switch ( m_popupType )
        {
            // None shows no button: used for "please wait" popups that the caller must dismiss
            // with HidePopup.
            case PopupType.None :
                {
                    break;
                }
            case PopupType.Confirm :
                {
                    m_confirmButton.gameObject  .SetActive( true );

                    break;
                }
            case PopupType.YesNo :
                {
                    m_yesButton.gameObject  .SetActive( true );
                    m_noButton .gameObject  .SetActive( true );

                    break;
                }
        }

        // The caption is written for every type, even when the confirm button stays hidden.
        m_confirmText.Text = buttonCaption;
    }


    //===============================================
    // Hide popup


    public static void HidePopup()
    {
        // Only hides the popup; the stored type and callback stay in place until the next
        // ShowPopup.
        ClosePopup();
    }


	//===============================================
    #endregion



    #region Utility Types:

    public enum PopupType
    {
        /// <summary>
        /// None shows no buttons, Confirm shows one captioned button, YesNo shows a yes and a no
        /// button.
        /// </summary>
        None,
        Confirm,
        YesNo,
    }

    #endregion

}
