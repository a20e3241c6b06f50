// Stand-in for the Mobage SDK (DeNA): the callback-lib classes that hold the delegate types of MobageManager's calls.
using System.Collections.Generic;

public class AuthCallBackLib
{
	public delegate void OnSuccess(string verifier);
	public delegate void OnError(MobageError error);
}

public class ProfanityCallBackLib
{
	public delegate void OnSuccess(bool containsProfanity);
	public delegate void OnError(MobageError error);
}

public class OnGetLeaderboardCallBackLib
{
	public delegate void OnSuccess(MobageLeaderboard leaderboard);
	public delegate void OnError(MobageError error);
}

public class OnGetLeaderboardsCallBackLib
{
	public delegate void OnSuccess(List<MobageLeaderboard> leaderboards);
	public delegate void OnError(MobageError error);
}

public class OnGetAllLeaderboardsCallBackLib
{
	public delegate void OnSuccess(List<MobageLeaderboard> leaderboards);
	public delegate void OnError(MobageError error);
}

public class LeaderboardGetTopScoresListCallBackLib
{
	public delegate void OnSuccess(MobageLeaderboardResultPage page);
	public delegate void OnError(MobageError error);
}

public class LeaderboardGetFriendsScoresListCallBackLib
{
	public delegate void OnSuccess(MobageLeaderboardResultPage page);
	public delegate void OnError(MobageError error);
}

public class LeaderboardGetScoreCallBackLib
{
	public delegate void OnSuccess(MobageLeaderboardUserScore score);
	public delegate void OnError(MobageError error);
}

public class LeaderboardUpdateCurrentUserScoreCallBackLib
{
	public delegate void OnSuccess(MobageLeaderboardUserScore score);
	public delegate void OnError(MobageError error);
}

public class LeaderboardDeleteCurrentUserScoreCallBackLib
{
	public delegate void OnSuccess();
	public delegate void OnError(MobageError error);
}
