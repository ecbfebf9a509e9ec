/*
 * Runs a leaderboard screen that loads a daily, weekly or monthly board from the server and shows
 * it through SetupLeaderboard: participant count, remaining time, ranking bars, reward panel and a
 * chain of news popups. Update counts down the shown board's seconds and the three shared
 * Constants timers every frame. When the shown countdown reaches zero, it calls timerEnded once,
 * which reloads the same board type. A coroutine redraws the remaining-time text every 60 seconds.
 * Start makes the daily reload the expiry action until a load picks another type.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeaderboardViewHandler : MonoBehaviour
{
	[SerializeField]
	private Transform[] positionBars;
	[SerializeField]
	private TextMesh timer ;
	[SerializeField]
	private TextMesh participants;
	[SerializeField]
	private string defaultSprite;
	[SerializeField]
	private string selectedSprite;
	[SerializeField]
	private tk2dSprite[] buttons;
	[SerializeField]
	private MainMenu mainMenu;
	[SerializeField]
	private ErrorScreenHandler errorScreen;
	[SerializeField]
	private GameObject[] rewardScreens;
	[SerializeField]
	private RewardPopupHandler rewardPopUp;
	
	/// <summary>
	/// Tier thresholds shown on the other players' bars: indices 0 to 3 take the top 1, 5, 20 and
	/// 50 percent values from each load, and index 4 stays 0.
	/// </summary>
	private long[] killValues = new long[]{4000, 3000, 2000, 1000, 0};
	
	private long userPoints = 9999;
	/// <summary>
	/// Loads overwrite this; the 9999 start gives a long countdown before any board arrives.
	/// </summary>
	private double remaningSecs = 9999;
	
	private Action timerEnded = () => { };
	
	/// <summary>
	/// Latch that lets timerEnded run only once per expiry; it re-arms only after remaningSecs is
	/// above zero again, which needs a new load.
	/// </summary>
	private bool waitingForTimerEnd = true;
	
	void Start () 
	{
		StartCoroutine(timerUpdate());
		timerEnded = OnDailyPressed;
	}
	
	void Update()
	{
		 // The Constants timers tick here whichever board is on screen.
		 remaningSecs -= Time.deltaTime; 
		Constants.DailyTimer -= Time.deltaTime;
		Constants.WeeklyTimer -= Time.deltaTime;
		Constants.MonthlyTimer -=Time.deltaTime;
		
		if(remaningSecs <= 0)
		{
			remaningSecs = 0;
		  
			if(waitingForTimerEnd)
			{
				waitingForTimerEnd = false; 
	
				timerEnded();
			}
		}
		else
			waitingForTimerEnd = true;
	}
	
	private IEnumerator timerUpdate()
	{
		while(true)
		{
			SetupClock();
			yield return new WaitForSeconds(60);
		}
	}
	
	private void SetupClock()
	{
		// SetupLeaderboard can pass a negative secs; TimeSpan would then give negative parts.
		if (remaningSecs < 0)
			remaningSecs = 0;
		
		// Example: 90061 seconds gives 1 day, 1 hour, 1 minute, so "1 DAYS, 1 HOURS, 1 MINUTES
		// REMAINING."; zero days or hours are left out, minutes always show, seconds are dropped.
		var t = TimeSpan.FromSeconds(remaningSecs);

		string result = "";
			
		if(t.Days > 0)
			result += t.Days + " DAYS, ";
		
		if(t.Hours > 0)
			result += t.Hours + " HOURS, ";
				
		result += t.Minutes + " MINUTES";
		
		timer.text = result +" REMAINING.";
	}
	
	/// <summary>
	/// pos is the 1-based bar that holds the user; bar 0 stays fixed at the top. Each normal gap is
	/// 70% of a quarter of the span, and the user's bar gets a 30% gap. Example with span 100 and
	/// pos 2: bars 1 to 4 move down 17.5, 47.5, 65 and 82.5, leaving 17.5 to the last bar.
	/// </summary>
	private void SetUpbars(int pos)
	{
		var totalDistance = positionBars[0].localPosition.y - positionBars[positionBars.Length-1].localPosition.y;
		var barGap  = totalDistance/4 * 0.7f;
		var playerBarGap = totalDistance * 0.3f;
		var startDist = barGap;
		
		//Off all bars
		for (var i = 1; i < positionBars.Length-1; ++i)
		{
			positionBars[i].FindChild("Self").gameObject.SetActive(false);
			positionBars[i].FindChild("Other").gameObject.SetActive(false);
			
			// Moving the bars back to bar 0 keeps the Translate offsets below from building up
			// over reloads.
			positionBars[i].transform.localPosition = positionBars[0].transform.localPosition;
		}
		
		//Off last bar
		positionBars[positionBars.Length-1].FindChild("Self").gameObject.SetActive(false);
		positionBars[positionBars.Length-1].FindChild("Other").gameObject.SetActive(false);
		
		for (var i = 1; i < positionBars.Length-1; ++i)
		{
			if(i == pos)
			{
				startDist += (playerBarGap - barGap);
				
				var self = positionBars[i].FindChild("Self");
				self.gameObject.SetActive(true);
				
				self.FindChild("KillVal").GetComponent<TextMesh>().text = userPoints.ToString("N0");
			}
			else
			{
				var other = positionBars[i].FindChild("Other");
				other.gameObject.SetActive(true);
				
				// Bar i shows the threshold one tier above it, so bar 1 shows the top 1 percent
				// value.
				other.FindChild("KillVal").GetComponent<TextMesh>().text = killValues[i-1].ToString("N0");
			}
			
			positionBars[i].Translate(0,- startDist  ,0);
			startDist += barGap;
		}
		
		// The last bar is never moved; it only shows the user or, with six bars, killValues[4],
		// which is 0.
		if(pos == positionBars.Length-1)
		{
			var self = positionBars[positionBars.Length-1].FindChild("Self");
			self.gameObject.SetActive(true);
				
				self.FindChild("KillVal").GetComponent<TextMesh>().text = userPoints.ToString("N0");
		}
		else
		{
			var other = positionBars[positionBars.Length-1].FindChild("Other");
			other.gameObject.SetActive(true);
				
				other.FindChild("KillVal").GetComponent<TextMesh>().text = killValues[positionBars.Length-2].ToString("N0");
		}
	}
	
	/// <summary>
	/// The Constants timers are set from all three periods, but the clock uses only secs, the value
	/// for this board type.
	/// </summary>
	public void SetupLeaderboard(LeaderBoard board, double secs, List<LeaderboarRewardBO> rewards, int type , List<LeaderBoardNewsBo> news)
	{
		Constants.DailyTimer = (float)board.dailyRemainingSeconds;
		Constants.WeeklyTimer = (float)board.WeeklyRemainingSeconds;
		Constants.MonthlyTimer = (float)board.MonthlyRemainingSeconds;
		
		userPoints = board.count;
		
		remaningSecs = secs;
		SetupClock();
		
		participants.text = board.TotalUserCount.ToString("N0")+ " PARTICIPANTS";
		
		killValues[0] = board.Top1Percent;
		killValues[1] = board.Top5Percent;
		killValues[2] = board.Top20Percent;
		killValues[3] = board.Top50Percent;
		killValues[4] = 0;
			
		var pos = 1;
		// The >= lets a tie count as reaching the tier; example: thresholds 4000 and 3000 with
		// 3500 points give pos 2, and anything below the top 50 percent value gives pos 5.
		if(userPoints >= board.Top1Percent)
		{
			pos = 1;
		}
		
		else if(userPoints >= board.Top5Percent)
		{
			pos =  2;
		}
		else if(userPoints >= board.Top20Percent)
		{
			pos = 3;
		}
		else if(userPoints >= board.Top50Percent)
		{
			pos = 4;
		}
		else
		{
			pos =  5;
		}
		
		SetUpbars(pos);
		
		SetupRewards(rewards, type);
		//check for type
		if(type == ServerConstants.LEADERBOARD_TYPE_MONTHLY)
		{
			timerEnded = OnMonthlyPressed;
		}
		else if(type == ServerConstants.LEADERBOARD_TYPE_WEEKLY)
		{
			timerEnded = OnWeeklyPressed;
		}
		else
		{
			timerEnded = OnDailyPressed;
		}

		if(news.Count > 0)
		{
			ShowRewardNews(news);
		}
	}

	/// <summary>
	/// Takes items from the front of the caller's list; each popup's callback shows the next one,
	/// and the back button stays disabled until the list is empty.
	/// </summary>
	void ShowRewardNews(List<LeaderBoardNewsBo> news)
	{
		if(news.Count > 0)
		{
			LeaderBoardNewsBo popUpData = news[0];
			news.RemoveAt(0);
			rewardPopUp.SetUp(popUpData, () => {ShowRewardNews(news);});
			Constants.isBackButtonDisabled = true;
		}
		else
		{
			Constants.isBackButtonDisabled =false;
		}
	}
	
	private void SetupRewards(List<LeaderboarRewardBO> rewards, int type)
	{
		//Rewards
		for (var i = 0; i < rewardScreens.Length; ++i)
		{
			rewardScreens[i].SetActive(false);
		}
		
		// type is used as a 1-based index, so reward screens must be in type order.
		rewardScreens[type -1].SetActive(true);
	}
	
	/// <summary>
	/// Callers then disable and highlight the selected button so the active tab can't be pressed
	/// again.
	/// </summary>
	private void ResetSprites(){
		for (var i = 0; i < buttons.Length; i++) {
			buttons[i].SetSprite( defaultSprite);
			buttons[i].collider.enabled= true;
		}
		
	}
	
	#region EventHandling
	
	public void OnDailyPressed()
	{
		// The callback hides the connecting screen in both branches; on failure the error screen's
		// retry calls this method again.
		ServerCallHandler.LoadLeaderboard(this, ServerConstants.LEADERBOARD_TYPE_DAILY, (code, message, leaderBoard , news)  =>
		                                   {
			switch (code)
			{
			case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog("Leaderboard Success: " + message);
				SetupLeaderboard(leaderBoard, leaderBoard.dailyRemainingSeconds ,leaderBoard.dilyRewardLeaderBoard, ServerConstants.LEADERBOARD_TYPE_DAILY , news);
				
				ResetSprites();
				// Buttons 0, 1 and 2 are the daily, weekly and monthly tabs.
				buttons[0].collider.enabled = false;
				buttons[0].SetSprite( selectedSprite);
				break;
			default:
				ServerCallHandler.PrintMessageInLog("Network error: " + message);
				errorScreen.ShowErrorScreen(message, () => { OnDailyPressed(); });
				break;
			}
			
			mainMenu.HideConnectingScreen();
		});
		
		mainMenu.ShowConnectingScreen("Loading");
	}
	
	public void OnWeeklyPressed()
	{
		ServerCallHandler.LoadLeaderboard(this, ServerConstants.LEADERBOARD_TYPE_WEEKLY, (code, message, leaderBoard , news)  =>
		                                   {
			switch (code)
			{
			case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog("Leaderboard Success: " + message);
				SetupLeaderboard(leaderBoard, leaderBoard.WeeklyRemainingSeconds, leaderBoard.WeeklyRewardLeaderBoard, ServerConstants.LEADERBOARD_TYPE_WEEKLY , news);
				
				ResetSprites();
				buttons[1].collider.enabled = false;
				buttons[1].SetSprite( selectedSprite);
				break;
			default:
				ServerCallHandler.PrintMessageInLog("Network error: " + message);
				errorScreen.ShowErrorScreen(message, () => { OnWeeklyPressed(); });
				break;
			}
			
			mainMenu.HideConnectingScreen();
		});
		
		mainMenu.ShowConnectingScreen("Loading");
	}
	
	public void OnMonthlyPressed()
	{
		ServerCallHandler.LoadLeaderboard(this, ServerConstants.LEADERBOARD_TYPE_MONTHLY, (code, message, leaderBoard , news)  =>
		                                   {
			switch (code)
			{
			case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog("Leaderboard Success: " + message);

				SetupLeaderboard(leaderBoard, leaderBoard.MonthlyRemainingSeconds, leaderBoard.MonthlyRewardLeaderBoard, ServerConstants.LEADERBOARD_TYPE_MONTHLY , news);
				
				ResetSprites();
				buttons[2].collider.enabled = false;
				buttons[2].SetSprite( selectedSprite);
				// Only the monthly load updates the main menu's top bar position.
				mainMenu.SetupTopBarLeaderboardPosition(leaderBoard);

				break;
			default:
				ServerCallHandler.PrintMessageInLog("Network error: " + message);
				errorScreen.ShowErrorScreen(message, () => { OnMonthlyPressed(); });
				break;
			}
			
			mainMenu.HideConnectingScreen();
		});
		
		mainMenu.ShowConnectingScreen("Loading");
	}

	void OnGWPlacementPressed()
	{
	}
	#endregion

}
