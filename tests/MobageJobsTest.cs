using System.Collections.Generic;
using Xunit;

// Job J36: the Mobage social calls of 001_part: their own checks call back an error before the SDK is reached,
// and what the SDK answers is handed on to the caller.
public class MobageJobsTest
{
	[Fact]
	public void J36_MobageSocialCallsCheckTheirArgumentsAndHandOnTheSdksAnswer()
	{
		List<string> got = new List<string>();
		// Initialize and login come before any call, and UserId is read only after the login.
		MobagePlatform.Initialize(0, 0, "key", "secret", "app");
		MobagePlatform.showLoginDialog();
		string me = MobagePlatform.UserId;
		List<string> fields = new List<string> { "id" };

		MobageAuth.authorizeToken("tok", v => got.Add("auth " + v), e => got.Add("auth error"));
		// A null token is refused with code 400 before the SDK is reached.
		MobageAuth.authorizeToken(null, v => got.Add("auth null"), e => got.Add("auth error " + e.code + " " + e.description));
		MobageProfanity.checkProfanity("hello", p => got.Add("clean " + p), e => got.Add("error"));
		MobageSocialLeaderboard.updateCurrentUserScore("1", 120, s => got.Add("update " + s.value), e => got.Add("error"));
		MobageSocialLeaderboard.getScore("1", me, fields, s => got.Add("score " + s.value), e => got.Add("error"));
		MobageSocialLeaderboard.getScore("1", me, null, s => got.Add("score"), e => got.Add("error " + e.description));
		// Every callback has run by the time its call returns, so got holds the answers in call
		// order.
		Assert.Equal(new[] { "auth verifier-" + me + "-tok", "auth error 400 token is empty", "clean False",
			"update 120", "score 120", "error fields is null." }, got);
	}
}
