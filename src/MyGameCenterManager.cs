using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;

public class MyGameCenterManager {


	private static MyGameCenterManager m_instance;

	private List<MyGCFriendData> m_friendListWithScore = new List<MyGCFriendData>();


	/// <summary>
	/// Signs in the local player, once, because this constructor runs only through Instance.
	/// </summary>
	private MyGameCenterManager() {
		Social.localUser.Authenticate(delegate(bool success) {
			if(!success) {
				Debug.Log("Game Center authentication failed");
			}
		});
	}

	public static MyGameCenterManager Instance {
		get {
			if(m_instance == null)  {
				m_instance = new MyGameCenterManager();
			}

			return m_instance;
		}
	}

	public bool IsUserAuthenticated {
		get {
			return Social.localUser.authenticated;
		}
	}

	public string UserID {
		get {
			return Social.localUser.id;
		}
	}

	/// <summary>
	/// Filled by GetFriendDataList; empty until its scores have loaded.
	/// </summary>
	public List<MyGCFriendData> FriendListWithScore {
		get {
			return m_friendListWithScore;
		}
	}


	public void GetMyFriendList(Action<bool> callback)  {
		Social.localUser.LoadFriends(callback);
	}

	/// <summary>
	/// Keeps only the scores of the player and of the friends loaded by GetMyFriendList; the
	/// callback gets every score of the board.
	/// </summary>
	public void GetFriendDataList(Action<IScore[]> callback)  {
		Social.LoadScores("YOUR_LEADERBOARD_ID", delegate(IScore[] scores) {
			m_friendListWithScore.Clear();

			foreach(IScore score in scores) {
				IUserProfile profile = FindProfile(score.userID);
				if(profile != null) {
					m_friendListWithScore.Add(new MyGCFriendData(profile, score));
				}
			}

			if(callback != null)  {
				callback(scores);
			}
		});
	}


	private IUserProfile FindProfile(string userID) {
		if(userID == Social.localUser.id) {
			return Social.localUser;
		}

		foreach(IUserProfile friend in Social.localUser.friends) {
			if(friend.id == userID) {
				return friend;
			}
		}

		return null;
	}


}
