// Stand-in for Unity's Social API (Game Center): a local player, their friends and the scores on
// each board, all in memory; it starts with no friends and no scores, and tests add them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		IUserProfile[] friends { get; }
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
	}

	/// <summary>
	/// This stub's IScore has only userID and value. Unity's also has leaderboardID, rank, date and
	/// formattedValue.
	/// </summary>
	public interface IScore
	{
		string userID { get; }
		long value { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private class Profile : IUserProfile
		{
			public string id { get; set; }
			public string userName { get; set; }
		}

		private class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
		}

		private class LocalUser : Profile, ILocalUser
		{
			public bool authenticated { get; set; }
			public IUserProfile[] friends { get; set; } = new IUserProfile[0];

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Console.WriteLine("[Social] signed in as " + userName);
				callback?.Invoke(true);
			}

			public void LoadFriends(Action<bool> callback)
			{
				if (authenticated)
					friends = friendList.ToArray();
				callback?.Invoke(authenticated);
			}
		}

		private static readonly LocalUser user = new LocalUser { id = "local", userName = "Player" };
		private static readonly List<IUserProfile> friendList = new List<IUserProfile>();
		private static readonly Dictionary<string, List<IScore>> scores = new Dictionary<string, List<IScore>>();

		public static ILocalUser localUser => user;

		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			callback?.Invoke(scores.TryGetValue(board, out List<IScore> list) ? list.ToArray() : new IScore[0]);
		}

		// For tests.
		public static void AddFriend(string id, string userName) => friendList.Add(new Profile { id = id, userName = userName });

		public static void AddScore(string board, string userID, long value)
		{
			if (!scores.ContainsKey(board))
				scores[board] = new List<IScore>();
			scores[board].Add(new Score { userID = userID, value = value });
		}

		public static void Clear()
		{
			friendList.Clear();
			scores.Clear();
			user.friends = new IUserProfile[0];
		}
	}
}
