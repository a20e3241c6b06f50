using System.Collections.Generic;
using UnityEngine ;

public class MobageSocialLeaderboard
{
	/// <summary>
	/// This function gets the specified leaderboard
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier</param>
	/// <param name="fields">The fields of the leaderboard want to retrieve</param>
	/// <param name="onSuccess">Callback function will be invoked when the
	/// scoreboard list fetched.</param>
	/// <param name="onError">Callback function will be invoked when error occurs,
	/// reason is saved in MobageError.</param>
	public static void getLeaderboard (string leaderboardId,
	                                   List<string> fields,
	                                   OnGetLeaderboardCallBackLib.OnSuccess onSuccess,
	                                   OnGetLeaderboardCallBackLib.OnError onError)
	{
		if (fields == null && onError != null) {
			onError (MobageError.CreateInternalError ("fields is null."));
			return;
		}
		MobageManager.getLeaderboard(leaderboardId, fields, onSuccess, onError);
	}

	/// <summary>
	/// This function gets specified leaderboards
	/// </summary>
	/// <param name="leaderboardIds">Leaderboard identifiers</param>
	/// <param name="fields">The fields of the leaderboard want to retrieve</param>
	/// <param name="onSuccess">Callback function will be invoked when the
	/// scoreboard list fetched</param>
	/// <param name="onError">Callback function will be invoked when error occurs,
	/// reason is saved in MobageError.</param>
	public static void getLeaderboards (List<string> leaderboardIds,
	                                    List<string> fields, 
	                                    OnGetLeaderboardsCallBackLib.OnSuccess onSuccess,
	                                    OnGetLeaderboardsCallBackLib.OnError onError)
	{
		if (fields == null && onError != null) {
			onError (MobageError.CreateInternalError ("fields is null."));
			return;
		}
		MobageManager.getLeaderboards (leaderboardIds, fields, onSuccess, onError);
	}

	/// <summary>
	/// Gets all leaderboard list
	/// </summary>
	/// <param name="fields">The fields of the leaderboard want to retrieve</param>
	/// <param name="onSuccess">Callback function will be invoked when the
	/// scoreboard list fetched.</param>
	/// <param name="onError">Callback function will be invoked when error occurs,
	/// reason is saved in MobageError.</param>
	public static void getAllLeaderboards (List<string> fields,
	                                      OnGetAllLeaderboardsCallBackLib.OnSuccess onSuccess, 
	                                      OnGetAllLeaderboardsCallBackLib.OnError onError)
	{
		if (fields == null && onError != null) {
			onError (MobageError.CreateInternalError ("fields is null."));
			return;
		}
		MobageManager.getAllLeaderboards (fields, onSuccess, onError);
	}

	/// <summary>
	/// This function returns the top scores for a leader board and a user.
	/// </summary>
	/// <param name="leaderboardId">leader board identifier.</param>
	/// <param name="fields">The fields of the leaderboard want to retrieve</param>
	/// <param name="onSuccess">If the call succeeds, list of scores are return in MobageLeaderboardResultPage.</param>
	/// <param name="onError">If the call fails, the reason of the failure is in MobageError.</param>
	public static void getTopScoresList (string leaderboardId,
	                                     List<string> fields, 
	                                     MobageOption opts,
	                                     LeaderboardGetTopScoresListCallBackLib.OnSuccess onSuccess, 
	                                     LeaderboardGetTopScoresListCallBackLib.OnError onError)			
	{
		if (fields == null && onError != null) {
			onError (MobageError.CreateInternalError ("fields is null."));
			return;
		}
		MobageManager.getTopScoresList (leaderboardId, fields, opts, onSuccess, onError);
	}

	/// <summary>
	/// This function returns the scores of a user's friends for a leader board.
	/// </summary>
	/// <param name="leaderboardId">leader board identifier.</param>
	/// <param name="fields">The fields of the leaderboard want to retrieve</param>
	/// <param name="opts">options of user scores list.</param>
	/// <param name="onSuccess">If the call succeeds, the user and friends scores are return in MobageLeaderboardResultPage.</param>
	/// <param name="onError">If the call fails, the reason of the failure is in MobageError.</param>
	public static void getFriendsScoresList (string leaderboardId,
	                                         List<string> fields, 
	                                         MobageOption opts, 
	                                         LeaderboardGetFriendsScoresListCallBackLib.OnSuccess onSuccess, 
	                                         LeaderboardGetFriendsScoresListCallBackLib.OnError onError)
	{
		if (fields == null && onError != null) {
			onError (MobageError.CreateInternalError ("fields is null."));
			return;
		}
		MobageManager.getFriendsScoresList (leaderboardId, fields, opts, onSuccess, onError);
	}

	/// <summary>
	/// This function returns a score for a leader board and a user.
	/// </summary>
	/// <param name="leaderboardId">leader board identifier.</param>
	/// <param name="userId">The id of the user's who's scores are being fetched. (Note: only current user is supported.)</param>
	/// <param name="fields">The fields of the leaderboard want to retrieve</param>
	/// <param name="onSuccess">If the call succeeds, returns user's score in MobageLeaderboardUserScore.</param>
	/// <param name="onError">If the call fails, the reason of the failure is in MobageError.</param>
	public static void getScore (string leaderboardId, 
	                             string userId, 
	                             List<string> fields, 
	                             LeaderboardGetScoreCallBackLib.OnSuccess onSuccess,
	                             LeaderboardGetScoreCallBackLib.OnError onError)
	{
		if (fields == null && onError != null) {
			onError (MobageError.CreateInternalError ("fields is null."));
			return;
		}
		MobageManager.getScore (leaderboardId, userId, fields, onSuccess, onError);
	}

	/// <summary>
	/// This function updates the score for the current user in the leader board.
	/// Only updates the score if the new score is better.
	/// </summary>
	/// <param name="leaderboardId">leader board identifier.</param>
	/// <param name="value">Value.</param>
	/// <param name="onSuccess">If the call succeeds, returns updated user's score in MobageLeaderboardUserScore.</param>
	/// <param name="onError">If the call fails, the reason of the failure is in MobageError.</param>
	public static void updateCurrentUserScore (string leaderboardId,
	                                           double value,
	                                           LeaderboardUpdateCurrentUserScoreCallBackLib.OnSuccess onSuccess, 
	                                           LeaderboardUpdateCurrentUserScoreCallBackLib.OnError onError)
	{
		MobageManager.updateCurrentUserScore (leaderboardId, value, onSuccess, onError);
	}

	/// <summary>
	/// This function deletes the score for the current user in the leader board.
	/// </summary>
	/// <param name="leaderboardId">leader board identifier.</param>
	/// <param name="onSuccess">If the call succeeds, the score has been deleted.</param>
	/// <param name="onError">If the call fails, the reason of the failure is in MobageError.</param>
	public static void deleteCurrentUserScore (string leaderboardId, 
	                                           LeaderboardDeleteCurrentUserScoreCallBackLib.OnSuccess onSuccess,
	                                           LeaderboardDeleteCurrentUserScoreCallBackLib.OnError onError)
	{
		MobageManager.deleteCurrentUserScore (leaderboardId, onSuccess, onError);
	}
}
