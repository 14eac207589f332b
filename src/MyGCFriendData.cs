using UnityEngine.SocialPlatforms;

/// <summary>
/// One Game Center leaderboard entry of the player or a friend: whose it is and the score.
/// </summary>
public class MyGCFriendData {

	private IUserProfile m_friendProfile;
	private IScore m_friendScore;

	public MyGCFriendData(IUserProfile friendProfile, IScore friendScore) {
		m_friendProfile = friendProfile;
		m_friendScore = friendScore;
	}

	public IUserProfile FriendProfile {
		get {
			return m_friendProfile;
		}
	}

	public IScore FriendScore {
		get {
			return m_friendScore;
		}
	}
}
