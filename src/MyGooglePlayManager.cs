/*
 * Lazily created singleton that wraps the Google Play plugin. The constructor subscribes once to
 * connection, token and account events. A successful connection runs the stored callback and
 * caches the player. The device account list opens a dialog that connects with the first account.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyGooglePlayManager {


	private static MyGooglePlayManager m_instance;


	private GooglePlayerTemplate m_userInfo;

	private Action m_connectCallback;


	/// <summary>
	/// Handlers are added once, when Instance first creates the object.
	/// </summary>
	private MyGooglePlayManager() {	
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;	
	
	}

	public static MyGooglePlayManager Instance {
		get {
			if(m_instance == null)  {
				m_instance = new MyGooglePlayManager();
			}

			return m_instance;
		}
	}

	public bool IsConnectedToGooglePlay {
		get {
			return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
		}
	}


	public void ConnectToGooglePlay(Action callback)  {
		// Only the latest callback is kept. It is never cleared, so it also runs on later
		// successful connections.
		m_connectCallback = callback;
		GooglePlayConnection.instance.connect();
	}

	public void DisconnectToGooglePlay() {
		GooglePlayConnection.instance.disconnect();
	}

	public void ClearDefaultAccount()  {
		GooglePlusAPI.instance.ClearDefaultAccount();
	}


	private void ActionConnectionResultReceived(GooglePlayConnectionResult result)  {
		if(result.IsSuccess) {

			if(m_connectCallback != null)  {
				m_connectCallback();
			}
			
			m_userInfo = GooglePlayManager.instance.player;

		} else {
			Debug.Log("Cnnection failed with code: " + result.code.ToString());
		}
	}
		
	
	private void ActionOAuthTokenLoaded(string token) {
		AN_PoupsProxy.showMessage("Token Loaded", GooglePlayManager.instance.loadedAuthToken);
	}

	private void ActionAvailableDeviceAccountsLoaded(List<string> accounts) {
		string accs = "Device contains following google accounts:\n";
		// Reads the plugin's stored account list rather than the accounts argument.
		foreach(string acc in GooglePlayManager.instance.deviceGoogleAccountList) {
			accs += acc + "\n";
		}

		AndroidDialog dialog = AndroidDialog.Create("Accounts Loaded", accs, "Sign With Fitst one", "Do Nothing");
		dialog.OnComplete += SignDialogComplete;
	}


	private void SignDialogComplete(AndroidDialogResult res) {
		// YES alone is not enough; the account list must also be non-empty before index 0 is used.
		if(res == AndroidDialogResult.YES && GooglePlayManager.instance.deviceGoogleAccountList.Count > 0) {
			GooglePlayConnection.instance.connect(GooglePlayManager.instance.deviceGoogleAccountList[0]);
		}
	}


}
