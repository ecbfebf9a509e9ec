using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The leaderboard screen against the game server stand-in, and the message encoding. The server
/// keeps its scores for the whole run, so each test plays under its own player id.
/// </summary>
public class LeaderboardTests : GameTest
{
	// Points no other test's player reaches: their owner ties for the top tier.
	const int Top = 1000000;

	// The menu scene with the server up, under a new player id.
	static LeaderboardViewHandler Menu()
	{
		StartServer();
		Boot("Menu");
		ServerConstants.IMEI_VALUE = Guid.NewGuid().ToString("N");
		return Find<LeaderboardViewHandler>();
	}

	// A finished mission that earned the given kill points, as the result screen reports it.
	static void Score(MonoBehaviour owner, int points)
	{
		ServerCallHandler.SyncMissionComplete(owner, 100, 100, 0, points, 0, 0, 0, 1, 1, (code, message) => { });
		Engine.Run(0.1f);
	}

	// Sends one rival's score under another player id.
	static void RivalScore(MonoBehaviour owner, int points)
	{
		string own = ServerConstants.IMEI_VALUE;
		ServerConstants.IMEI_VALUE = Guid.NewGuid().ToString("N");
		Score(owner, points);
		ServerConstants.IMEI_VALUE = own;
	}

	static Transform Child(string path)
	{
		Transform t = Scenes.FindInactive("Leaderboard").transform;
		foreach (string name in path.Split('/'))
			t = t.FindChild(name);
		return t;
	}

	static string Text(string path)
	{
		return Child(path).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void DailyTabShowsTheScoreTheServerHoldsAndItsRewardNews()
	{
		LeaderboardViewHandler board = Menu();
		Score(board, Top);
		int gold = ServerPreference.GetGold();

		board.OnDailyPressed();
		Engine.Run(0.1f);

		// A tie with the top tier's points counts as the top tier.
		Assert.True(Child("Bar1/Self").gameObject.activeSelf);
		Assert.Equal(Top.ToString("N0"), Text("Bar1/Self/KillVal"));
		Assert.Equal(0L.ToString("N0"), Text("Bar5/Other/KillVal"));
		Assert.Matches(@"^(\d+ HOURS, )?\d+ MINUTES REMAINING\.$", Text("LeaderboardTimer"));
		Assert.True(Child("DailyRewards").gameObject.activeSelf);
		Assert.False(Child("MonthlyRewards").gameObject.activeSelf);
		Assert.False(Child("DailyTab").collider.enabled);
		Assert.True(Child("WeeklyTab").collider.enabled);

		// The news of the reward paid opens the pop-up, which holds the back button until closed.
		Assert.Equal(gold + 50, ServerPreference.GetGold());
		RewardPopupHandler popup = Find<RewardPopupHandler>();
		Assert.NotNull(popup);
		Assert.True(Constants.isBackButtonDisabled);
		popup.OnClosePressed();
		Assert.False(popup.gameObject.activeSelf);
		Assert.False(Constants.isBackButtonDisabled);

		// Each player with a score counts once among the participants.
		long participants = long.Parse(Text("Participants").Split(' ')[0], System.Globalization.NumberStyles.AllowThousands);
		RivalScore(board, 1);
		board.OnDailyPressed();
		Engine.Run(0.1f);
		Assert.Equal((participants + 1).ToString("N0") + " PARTICIPANTS", Text("Participants"));
	}

	[Fact]
	public void APlayerBelowTheTopHalfSitsInTheBottomBar()
	{
		LeaderboardViewHandler board = Menu();
		RivalScore(board, 1000);
		RivalScore(board, 1000);
		Score(board, 1);

		board.OnMonthlyPressed();
		Engine.Run(0.1f);

		Assert.True(Child("Bar5/Self").gameObject.activeSelf);
		Assert.Equal("1", Text("Bar5/Self/KillVal"));
		Assert.False(Child("Bar1/Self").gameObject.activeSelf);
		Assert.True(Child("MonthlyRewards").gameObject.activeSelf);
		Assert.Equal("BOTTOM 50% (1)", GameObject.Find("LeaderboardPosition").GetComponent<TextMesh>().text);
		// No reward earned: no pop-up.
		Assert.Null(Find<RewardPopupHandler>());
	}

	[Fact]
	public void ErrorScreenRetrySucceedsOnceTheServerIsBack()
	{
		LeaderboardViewHandler board = Menu();
		Score(board, Top);
		ErrorScreenHandler error;

		GameServer.Stop();
		try
		{
			board.OnWeeklyPressed();
			Engine.Run(0.1f);
			error = Find<ErrorScreenHandler>();
			Assert.NotNull(error);
			Assert.Equal(ServerConstants.Responce_NoInternetError, error.message.text);
		}
		finally
		{
			GameServer.Start(ServerConstants.GetDecryptedText, ServerConstants.GetEncryptedText);
		}

		error.OnRetryPressed();
		Engine.Run(0.1f);

		Assert.False(error.gameObject.activeSelf);
		Assert.False(Child("WeeklyTab").collider.enabled);
		// The server came back with the score it held.
		Assert.Equal(Top.ToString("N0"), Text("Bar1/Self/KillVal"));
	}

	[Fact]
	public void MessagesRoundTripThroughTheEncodingAndBadGangNamesAreRejected()
	{
		string plain = "{\"cash\":5,\"gold\":120,\"killPoints\":0,\"experiencePoints\":0}";
		string encoded = ServerConstants.GetJSONFromObject(new GangBO { cash = 5, gold = 120 });
		Assert.NotEqual(plain, encoded);
		Assert.Equal(plain, ServerConstants.GetDecryptedText(encoded));
		GangBO back = ServerConstants.GetValueFromJSON<GangBO>(ServerConstants.GetDecryptedText(encoded));
		Assert.Equal(5, back.cash);
		Assert.Equal(120, back.gold);

		Assert.True(ServerConstants.ValidateGangName("Sea_Wolves-20"));
		Assert.True(ServerConstants.ValidateGangName(new string('a', 20)));
		Assert.False(ServerConstants.ValidateGangName("Sea Wolves"));
		Assert.False(ServerConstants.ValidateGangName(""));
		Assert.False(ServerConstants.ValidateGangName(new string('a', 21)));
	}
}
