using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// Job J36: the Mobage social calls of 001_part against the SDK stand-in.
public class MobageJobsTest
{
	[Fact]
	public void J36_MobageSocialCallsReachTheStandInAndCallBack()
	{
		List<string> got = new List<string>();
		MobagePlatform.Initialize(0, 0, "key", "secret", "app");
		MobagePlatform.showLoginDialog();
		string me = MobagePlatform.UserId;
		List<string> fields = new List<string> { "id" };

		// auth: a token gives the verifier, a null token is an error
		MobageAuth.authorizeToken("tok", v => got.Add("auth " + v), e => got.Add("auth error"));
		MobageAuth.authorizeToken(null, v => got.Add("auth null"), e => got.Add("auth error " + e.code));
		Assert.Equal(new[] { "auth verifier-" + me + "-tok", "auth error 400" }, got);

		// profanity: clean text, a bad word, no text
		got.Clear();
		MobageProfanity.checkProfanity("hello", p => got.Add("clean " + p), e => got.Add("error"));
		MobageProfanity.checkProfanity("shit", p => got.Add("bad " + p), e => got.Add("error"));
		MobageProfanity.checkProfanity(null, p => got.Add("null " + p), e => got.Add("error " + e.description));
		Assert.Equal(new[] { "clean False", "bad True", "error text is null." }, got);

		// leaderboard: a score kept and read back, the board listed; no fields or an unknown board are errors
		got.Clear();
		MobageSocialLeaderboard.updateCurrentUserScore("1", 120, s => got.Add("update " + s.value), e => got.Add("error"));
		MobageSocialLeaderboard.updateCurrentUserScore("1", 80, s => got.Add("update " + s.value), e => got.Add("error"));
		MobageSocialLeaderboard.getScore("1", me, fields, s => got.Add("score " + s.value + " rank " + s.rank), e => got.Add("error"));
		MobageSocialLeaderboard.getTopScoresList("1", fields, null, p => got.Add("top " + p.total + " " + p.scores[0].userId), e => got.Add("error"));
		MobageSocialLeaderboard.getAllLeaderboards(fields, l => got.Add("boards " + l.Count), e => got.Add("error"));
		MobageSocialLeaderboard.getLeaderboard("1", null, l => got.Add("board"), e => got.Add("error " + e.description));
		MobageSocialLeaderboard.getLeaderboard("nope", fields, l => got.Add("board"), e => got.Add("error " + e.description));
		MobageSocialLeaderboard.deleteCurrentUserScore("1", () => got.Add("deleted"), e => got.Add("error"));
		MobageSocialLeaderboard.getScore("1", me, fields, s => got.Add("score"), e => got.Add("no score"));
		Assert.Equal(new[] { "update 120", "update 120", "score 120 rank 1", "top 1 " + me, "boards 1",
			"error fields is null.", "error unknown leaderboard: nope", "deleted", "no score" }, got);
	}
}
