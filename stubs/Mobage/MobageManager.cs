// Stand-in for the Mobage SDK (DeNA): token authorization, profanity check and leaderboards kept in memory.
using System;
using System.Collections.Generic;

public class MobageLeaderboard
{
	public string id;
	public string title;
}

public class MobageLeaderboardUserScore
{
	public string userId;
	public double value;
	public int rank;
}

public class MobageLeaderboardResultPage
{
	public int start;
	public int total;
	public List<MobageLeaderboardUserScore> scores = new List<MobageLeaderboardUserScore>();
}

public class MobageOption
{
	public int start = 1;
	public int count = 20;
}

public class MobageManager
{
	static readonly string[] ProfanityWords = { "fuck", "shit", "死ね", "バカ", "殺す" };

	// leaderboard id -> user id -> score; the ids come from the setting MOBAGE_LEADERBOARDS (comma separated)
	static readonly Dictionary<string, Dictionary<string, double>> boards = LoadBoards();

	static Dictionary<string, Dictionary<string, double>> LoadBoards()
	{
		Dictionary<string, Dictionary<string, double>> result = new Dictionary<string, Dictionary<string, double>>();
		string ids = Environment.GetEnvironmentVariable("MOBAGE_LEADERBOARDS");
		foreach (string id in (string.IsNullOrEmpty(ids) ? "1" : ids).Split(','))
			result[id.Trim()] = new Dictionary<string, double>();
		return result;
	}

	public static void checkLoginStatus()
	{
		MobagePlatform.CheckLoginStatus();
	}

	public static void authorizeToken(string token, AuthCallBackLib.OnSuccess onSuccess, AuthCallBackLib.OnError onError)
	{
		if (MobagePlatform.UserId == null)
		{
			onError(MobageError.CreateInternalError("not logged in"));
			return;
		}
		if (string.IsNullOrEmpty(token))
		{
			onError(MobageError.CreateInternalError("token is empty"));
			return;
		}
		onSuccess("verifier-" + MobagePlatform.UserId + "-" + token);
	}

	public static void checkProfanity(string text, ProfanityCallBackLib.OnSuccess onSuccess, ProfanityCallBackLib.OnError onError)
	{
		if (text == null)
		{
			onError(MobageError.CreateInternalError("text is null."));
			return;
		}
		string lower = text.ToLowerInvariant();
		foreach (string word in ProfanityWords)
		{
			if (lower.Contains(word))
			{
				onSuccess(true);
				return;
			}
		}
		onSuccess(false);
	}

	static Dictionary<string, double> Board(string leaderboardId)
	{
		Dictionary<string, double> board;
		boards.TryGetValue(leaderboardId ?? string.Empty, out board);
		return board;
	}

	static MobageError UnknownBoard(string leaderboardId)
	{
		return MobageError.CreateInternalError("unknown leaderboard: " + leaderboardId);
	}

	// the board of the id, or the error to call back: an unknown board, or no signed-in player when one is needed
	static MobageError Check(string leaderboardId, bool signedIn, out Dictionary<string, double> board)
	{
		board = Board(leaderboardId);
		if (board == null)
			return UnknownBoard(leaderboardId);
		return signedIn && MobagePlatform.UserId == null ? MobageError.CreateInternalError("not logged in") : null;
	}

	static MobageLeaderboard Describe(string leaderboardId)
	{
		MobageLeaderboard leaderboard = new MobageLeaderboard();
		leaderboard.id = leaderboardId;
		leaderboard.title = leaderboardId;
		return leaderboard;
	}

	// scores of the given users (all users when null), best first, with their rank on the whole board
	static List<MobageLeaderboardUserScore> Ranked(Dictionary<string, double> board, ICollection<string> users)
	{
		List<KeyValuePair<string, double>> all = new List<KeyValuePair<string, double>>(board);
		all.Sort((a, b) => b.Value.CompareTo(a.Value));
		List<MobageLeaderboardUserScore> result = new List<MobageLeaderboardUserScore>();
		for (int i = 0; i < all.Count; i++)
		{
			if (users != null && !users.Contains(all[i].Key))
				continue;
			MobageLeaderboardUserScore score = new MobageLeaderboardUserScore();
			score.userId = all[i].Key;
			score.value = all[i].Value;
			score.rank = i + 1;
			result.Add(score);
		}
		return result;
	}

	static MobageLeaderboardResultPage Page(List<MobageLeaderboardUserScore> scores, MobageOption opts)
	{
		if (opts == null)
			opts = new MobageOption();
		MobageLeaderboardResultPage page = new MobageLeaderboardResultPage();
		page.start = opts.start;
		page.total = scores.Count;
		for (int i = Math.Max(opts.start, 1) - 1; i < scores.Count && page.scores.Count < opts.count; i++)
			page.scores.Add(scores[i]);
		return page;
	}

	public static void getLeaderboard(string leaderboardId, List<string> fields,
		OnGetLeaderboardCallBackLib.OnSuccess onSuccess, OnGetLeaderboardCallBackLib.OnError onError)
	{
		if (Board(leaderboardId) == null)
		{
			onError(UnknownBoard(leaderboardId));
			return;
		}
		onSuccess(Describe(leaderboardId));
	}

	public static void getLeaderboards(List<string> leaderboardIds, List<string> fields,
		OnGetLeaderboardsCallBackLib.OnSuccess onSuccess, OnGetLeaderboardsCallBackLib.OnError onError)
	{
		List<MobageLeaderboard> result = new List<MobageLeaderboard>();
		foreach (string id in leaderboardIds)
		{
			if (Board(id) == null)
			{
				onError(UnknownBoard(id));
				return;
			}
			result.Add(Describe(id));
		}
		onSuccess(result);
	}

	public static void getAllLeaderboards(List<string> fields,
		OnGetAllLeaderboardsCallBackLib.OnSuccess onSuccess, OnGetAllLeaderboardsCallBackLib.OnError onError)
	{
		List<MobageLeaderboard> result = new List<MobageLeaderboard>();
		foreach (string id in boards.Keys)
			result.Add(Describe(id));
		onSuccess(result);
	}

	public static void getTopScoresList(string leaderboardId, List<string> fields, MobageOption opts,
		LeaderboardGetTopScoresListCallBackLib.OnSuccess onSuccess, LeaderboardGetTopScoresListCallBackLib.OnError onError)
	{
		Dictionary<string, double> board;
		MobageError error = Check(leaderboardId, false, out board);
		if (error != null)
		{
			onError(error);
			return;
		}
		onSuccess(Page(Ranked(board, null), opts));
	}

	// the signed-in player has no friends here, so the list holds the player's own score only
	public static void getFriendsScoresList(string leaderboardId, List<string> fields, MobageOption opts,
		LeaderboardGetFriendsScoresListCallBackLib.OnSuccess onSuccess, LeaderboardGetFriendsScoresListCallBackLib.OnError onError)
	{
		Dictionary<string, double> board;
		MobageError error = Check(leaderboardId, true, out board);
		if (error != null)
		{
			onError(error);
			return;
		}
		onSuccess(Page(Ranked(board, new[] { MobagePlatform.UserId }), opts));
	}

	public static void getScore(string leaderboardId, string userId, List<string> fields,
		LeaderboardGetScoreCallBackLib.OnSuccess onSuccess, LeaderboardGetScoreCallBackLib.OnError onError)
	{
		Dictionary<string, double> board;
		MobageError error = Check(leaderboardId, false, out board);
		if (error != null)
		{
			onError(error);
			return;
		}
		List<MobageLeaderboardUserScore> scores = Ranked(board, new[] { userId });
		if (scores.Count == 0)
		{
			onError(MobageError.CreateInternalError("no score of user " + userId + " in leaderboard " + leaderboardId));
			return;
		}
		onSuccess(scores[0]);
	}

	// keeps the better (higher) score
	public static void updateCurrentUserScore(string leaderboardId, double value,
		LeaderboardUpdateCurrentUserScoreCallBackLib.OnSuccess onSuccess, LeaderboardUpdateCurrentUserScoreCallBackLib.OnError onError)
	{
		Dictionary<string, double> board;
		MobageError error = Check(leaderboardId, true, out board);
		if (error != null)
		{
			onError(error);
			return;
		}
		string user = MobagePlatform.UserId;
		double old;
		if (!board.TryGetValue(user, out old) || value > old)
			board[user] = value;
		onSuccess(Ranked(board, new[] { user })[0]);
	}

	public static void deleteCurrentUserScore(string leaderboardId,
		LeaderboardDeleteCurrentUserScoreCallBackLib.OnSuccess onSuccess, LeaderboardDeleteCurrentUserScoreCallBackLib.OnError onError)
	{
		Dictionary<string, double> board;
		MobageError error = Check(leaderboardId, true, out board);
		if (error != null)
		{
			onError(error);
			return;
		}
		board.Remove(MobagePlatform.UserId);
		onSuccess();
	}
}
