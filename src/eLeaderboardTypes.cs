/// <summary>
/// Defines two leaderboard kinds, usable only within the same assembly.
/// </summary>
internal enum eLeaderboardTypes { FB, GC  }
