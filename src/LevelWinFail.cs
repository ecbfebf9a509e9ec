/*
 * Runs the end-of-mission screen each time this object is enabled. It counts a hunt, hides the
 * gameplay HUD, picks the win or lose title, logs analytics and sends the mission result to the
 * server. On game over, a bite or blood animation plays first, and waitTime delays both the screen
 * reveal and the server sync. Once the server confirms, the panels slide in and the reward numbers
 * count up. The menu, next and retry handlers show an ad, reset the shared Constants counters and
 * load LoadingScene, with SwitchScreenScript.Target naming the destination; retry first asks the
 * server to deduct energy.
 */
using UnityEngine;
using System.Collections;

public class LevelWinFail : MonoBehaviour
{
	#region â Public Variables 

	public AnimateTweenUsingPositionArray 	MainScreen;
	public AnimateTweenUsingPositionArray 	BottomArea;
	public AnimateTweenUsingPositionArray 	loadingScreen;

	public ErrorScreenHandler errorScreen;
	
	public TextMesh 		CashReward;
	public TextMesh 		HeadShots;
	public TextMesh 		WingShots;
	public TextMesh 		TotalReward;
	public TextMesh 		Message;
	public TextMesh 		totalKP;
	public TextMesh 		earnedKP;
	
	public GameObject 		WinTitle;
	public GameObject 		LoseTitle;
	
	public GameObject 		MenuButton;
	public GameObject 		RetryButton;
	public GameObject 		HudItems;
	public GameObject 		GameItems;
	
	public MouseLook 		ControlScript;
	
	public AnimateTweenUsingPositionArray BiteMark;
	public AnimateTweenUsingPositionArray BloodShed;

	#endregion

	#region â Private Variabels

	private int 			reward;
	private int				xp;
	/// <summary>
	/// Delay in seconds before the game-over result is revealed and synced. OnEnable overwrites it
	/// with 4 for a bite death or 2 otherwise; wins keep the initial value, but the coroutine does
	/// not read it on a win.
	/// </summary>
	private float			waitTime = 4.0f;

	#endregion
	
	
	#region â Public Functions 	
	void Start()
	{
		// Starts the endless dot animation on the connecting text. It runs for the life of this
		// component.
		StartCoroutine (LoadingAnim ());
	}


	void Update()
	{
		
	}

	public TextMesh 			connectingScreenTxt;
	private string 				messageToShowOnConnectionScreen = "Saving";

	/// <summary>
	/// Cycles the label through one, two and three dots, one second each, forever. When the label
	/// is missing it yields a single frame instead, so the loop never spins without yielding.
	/// OnRetry swaps the word from "Saving" to "Loading" mid-loop.
	/// </summary>
	IEnumerator LoadingAnim()
	{
		while (true)
		{
			if(connectingScreenTxt != null)
			{
				connectingScreenTxt.text = messageToShowOnConnectionScreen+".";
				yield return new WaitForSeconds(1.0f);
			}
			else yield return null;

			if(connectingScreenTxt != null)
			{
				connectingScreenTxt.text = messageToShowOnConnectionScreen+"..";
				yield return new WaitForSeconds(1.0f);
			}
			else yield return null;
			
			if(connectingScreenTxt != null)
			{
				connectingScreenTxt.text = messageToShowOnConnectionScreen+"...";
				yield return new WaitForSeconds(1.0f);
			}
			else yield return null;
		}
	}

	private void OnEnable()
	{
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		
		if((Constants.shouldShowPromoWeapon) && !Constants.hasPlayedWithPromo && Constants.retryWithPromoTank)
		{
			Constants.hasPlayedWithPromo = true;
		}

		Methods.resumeGame();

		// Each enable counts one hunt. SetValues later submits this stored total to the HUNTS
		// leaderboard.
		PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
		
		HudItems.SetActive (false);
		GameItems.SetActive (false);
		Constants.BeginPressed = false;
		
		// SetValues starts the server coroutine before the branch below sets waitTime. The
		// coroutine reads waitTime only after its first one-second wait, so it sees the value
		// assigned here.
		SetValues ();		

		if(Constants.isGameOver)
		{
			if(Constants.isDeadByBite)
			{
				Constants.isDeadByBite = false;
				BiteMark.MoveToPostion(0);
				BloodShed.MoveToPostion(0,false,0.5f);
				// A bite death gets the longer 4 second delay before the result screen appears,
				// against 2 seconds for other deaths.
				waitTime = 4.0f;
			}
			else
			{
				BloodShed.MoveToPostion(0);
				waitTime = 2.0f;
			}
				
			// Invoke calls the method by its string name, so renaming ShowLevelWinFail would stop
			// this call without any compile error.
			Invoke("ShowLevelWinFail",waitTime);
		}
		
		AdManager.ShowPHContent ("level_complete");
	}

	void ShowLevelWinFail()
	{
		BloodShed.MoveToPostion(1,false,0,delegate(){});
	}
	
	/// <summary>
	/// Every menu, next or retry press calls this. Each call lowers the counter that
	/// checkIfSuggestionIsRequired treats as due once it reaches zero or below, then shows an
	/// interstitial.
	/// </summary>
	void ShowAdd()
	{
		PreferenceManager.NumberOfTimesTillSuggestion -- ;
		AdManager.ShowMopub ();
	}
	
	/// <summary>
	/// Level 4 always forces suggestion type 0 and suppresses the level-up screen. Otherwise a
	/// pending level-up or a promo run means no suggestion. When the counter is due, heavy damage
	/// gives type 1; if at least half the enemies took more than two hits, type 0; otherwise a coin
	/// flip, then a second flip splits it between types 2 and 3, so each gets a 25% share.
	/// </summary>
	void checkIfSuggestionIsRequired()
	{
		if(Constants.Selected_Level == 4)
		{
			Constants.ShouldShowLevelUp = false;
			Constants.UpgradeSuggestionType = 0; //suggest buy gatling
			Constants.shouldShowUpgradeSuggestion = true;
			return;
		}
		
		if(Constants.ShouldShowLevelUp)
			return;
		
		if(!Constants.hasPlayedWithPromo)
		{
			if(PreferenceManager.NumberOfTimesTillSuggestion <= 0)
			{
				#region Player Was Heavily damaged

				if(Constants.PlayerWasHeavilyDamaged)
				{
					Constants.UpgradeSuggestionType = 1; //suggest buy higher defence
					Constants.shouldShowUpgradeSuggestion = true;
				}
				
				#endregion 
				
				#region Did not shoot at many enemies
				else if(Constants.EnemiesThatTookMoreThanTwoHits / FindObjectOfType<Tank3DLevelController>().TotalEnemies >= 0.50f)
				{
					Constants.UpgradeSuggestionType = 0;
					Constants.shouldShowUpgradeSuggestion = true;
				}
				#endregion
				#region random
				else if(UnityEngine.Random.Range(0.0f,1.0f) >= 0.5f)
				{
					if(UnityEngine.Random.Range(0.0f,1.0f) >= 0.5f)
					{
						Constants.UpgradeSuggestionType = 2;
						Constants.shouldShowUpgradeSuggestion = true;
					}
					else
					{
						Constants.UpgradeSuggestionType = 3;
						Constants.shouldShowUpgradeSuggestion = true;
					}
				}
				#endregion
			}
			
			if(Constants.shouldShowUpgradeSuggestion)
			{
				// The integer overload of Random.Range excludes its upper bound, so the next
				// suggestion comes after 2 to 5 more ad calls.
				PreferenceManager.NumberOfTimesTillSuggestion = UnityEngine.Random.Range(2, 6);
			}
		}
	}
	
	
	
	/// <summary>
	/// Goes to the menu scene through LoadingScene. The suggestion check runs only for players who
	/// have already seen the tutorial.
	/// </summary>
	private void OnMainMenu()
	{
		ShowAdd ();
		
		Constants.FromNextOrMenu = true;
		Constants.reset();
		
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;
		
		if(!PreferenceManager.getGameTutorialShowin())
		{
			Constants.isComingFromTutorial = true;
		}
		else //i.e. has played in tutorial
		{
			Constants.isComingFromGameplay = true;
			checkIfSuggestionIsRequired();
		}
		
		
		SwitchScreenScript.Target = "Menu";
		
		Application.LoadLevel ("LoadingScene");
	}

	/// <summary>
	/// Retries the current level only if there is energy and the server agrees to deduct it;
	/// otherwise it falls through to OnNext. An error offers a retry that calls this method again,
	/// which repeats ShowAdd and the counter decrement each time.
	/// </summary>
	public void OnRetry ()
	{
		ShowAdd ();
		
		Constants.reset();
		
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;
		
		#region PH SERVER CALLS

		if (EnergyManager.HasEnoughEnergyToPlay ()) {
			// Switches the dot animation's word while the server request is pending.
			messageToShowOnConnectionScreen = "Loading";
			ServerCallHandler.SyncMissionStart (this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, ServerConstants.SyncMissionStartStatus_DeductEnergy, Constants.Selected_Level, delegate(ServerConstants.ResponceStatusCodes code, string msg) {
				switch (code) {
				case ServerConstants.ResponceStatusCodes.Success:
					EnergyManager.UseEnergy ();
					Constants.Bullet_Fired = 0;
					// Reloads the same level through LoadingScene by naming the currently loaded
					// scene as the target.
					SwitchScreenScript.Target = Application.loadedLevelName;
					Application.LoadLevel ("LoadingScene");
					break;
				
				case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
					OnNext ();
					break;
				default:
					errorScreen.ShowErrorScreen (msg, delegate() {
						OnRetry ();
					});
					break;
				}
				// The loading overlay is hidden for every response code, including errors, before
				// any error screen's retry.
				loadingScreen.MoveToPostion (1);
			});
			loadingScreen.MoveToPostion (0);
		} else {
			OnNext ();
		}
		#endregion
	}
	
	private void OnMoreGames()
	{
	}

	/// <summary>
	/// Same as OnMainMenu, except it also sets FromNext. It still targets the Menu scene.
	/// </summary>
	private void OnNext ()
	{
		ShowAdd ();
		
		Constants.FromNextOrMenu = true;
		Constants.FromNext = true;
		Constants.reset();
		
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;
		
		if(!PreferenceManager.getGameTutorialShowin())
		{
			Constants.isComingFromTutorial = true;
		}
		else //i.e. has played in tutorial
		{
			Constants.isComingFromGameplay = true;
			checkIfSuggestionIsRequired();
		}
		
		SwitchScreenScript.Target = "Menu";
		
		Application.LoadLevel ("LoadingScene");
	}
	
	#endregion

	#region â Private Functions 

	/// <summary>
	/// A negative Selected_Level marks a contract. Its analytics event uses the stored random level
	/// number, for example "Contract7:Success", while a normal level gives "Level3:Failure". The
	/// retry button is hidden only on a win.
	/// </summary>
	private void SetValues () 
	{
		if(Constants.isGameOver)
		{
			if(Constants.Selected_Level < 0)
			{
				#region GA
				GA.API.Design.NewEvent("Contract" + PreferenceManager.getRandomLevelNumber().ToString() + ":Failure");
				#endregion
			}
			else
			{
				#region GA
				GA.API.Design.NewEvent("Level" + Constants.Selected_Level.ToString() + ":Failure");
				#endregion
			}
			
			WinTitle.gameObject.SetActive(false);
			LoseTitle.gameObject.SetActive(true);
		}
		else
		{
			WinTitle.gameObject.SetActive(true);
			LoseTitle.gameObject.SetActive(false);
			
			if(Constants.Selected_Level < 0)
			{
				#region GA
				GA.API.Design.NewEvent("Contract" + PreferenceManager.getRandomLevelNumber().ToString() + ":Success");
				#endregion
			}
			else
			{
				#region GA
				GA.API.Design.NewEvent("Level" + Constants.Selected_Level.ToString() + ":Success");
				#endregion
			}
			
			MenuButton.SetActive(true);
			RetryButton.SetActive(false);
		}

		Tank3DLevelController T3DLC = FindObjectOfType<Tank3DLevelController>();

		int 	TempCash = Constants.currentCash;
		int 	TempCoin = Constants.currentCoin;
		int 	TempKillPoints = T3DLC.EnemiesEliminated;
		// XP is 10% of cash, truncated: 255 cash gives 25 XP. Level_XP keeps that value even on a
		// loss, where TempXP is zeroed before the server sync.
		int 	TempXP = (int)(TempCash * 0.1f);

		reward = TempCash;
		Constants.Level_XP = TempXP;

		Debug.Log("Cash : " + TempCash);
		Debug.Log("Gold : " + TempCoin);
		Debug.Log("KillPoints : " + TempKillPoints);

		if(Constants.IAPEventFlowString.Contains("Promo"))
		{
			// Appends ":Result" to the promo purchase flow string each time this runs, then logs
			// the extended string.
			Constants.IAPEventFlowString += ":Result";
			GAManager.LogDesignEvent(Constants.IAPEventFlowString);
		}

		// Resets the counters to zero so AnimateValues can count up from 0.
		CashReward.text = "0";
		TotalReward.text = "0";

		if(Constants.isGameOver)
		{
			HeadShots.text = "0";
			Message.text = Constants.Level_Message;
			earnedKP.text = "+"+TempKillPoints;
			TempXP = 0;
			// A loss sends no coins or XP to the server and clears the shared coin total, so the
			// animated total shows 0.
			TempCoin = Constants.currentCoin = 0;
			Constants.IsBackAllowed = true;
		}
		else
		{
			Message.text = Constants.Level_Message;
			earnedKP.text = "+"+TempKillPoints;
			Constants.IsBackAllowed = true;
		}

		int[] wingShotLevels = {6,12,16};
		int TempSelectedLevel = Constants.Selected_Level;
		bool isWingShotLevel = false;

		for(int i = 0; i < wingShotLevels.Length; i ++)
		{
			if(wingShotLevels[i] == TempSelectedLevel)
			{
				isWingShotLevel = true;
				break;
			}
		}

		if(!Constants.isGameOver)
		{
			// Coins are paid only on the first win of a level. A replay zeroes them, and a first
			// win records the level as played.
			if(PreferenceManager.HasPlayedLevelAlready(TempSelectedLevel))
			{
				TempCoin = 0;
				Constants.currentCoin = 0;
				TotalReward.text = "0";
			}
			else
			{
				PreferenceManager.HasPlayedLevel(TempSelectedLevel);
			}
		}

		StartCoroutine(ServerCallMissionComplete (TempCash, TempCoin, TempKillPoints,TempXP));

		// Submits stored totals to the leaderboards immediately, without waiting for the mission
		// sync to finish.
		PlayServicesManager.SubmitScoreXP(PreferenceManager.getXP());
		PlayServicesManager.SubmitScoreKILLS(PreferenceManager.getKillShots ());
		PlayServicesManager.SubmitScoreHUNTS(PreferenceManager.getHuntsNumber());
	}

	void AnimationCall ()
	{
		StartCoroutine(AnimateValues());
	}

	/// <summary>
	/// Staggers effects 0.4 s apart: each kill-point label pulses to 1.3x scale and back, then cash
	/// and coins count up from 0 to the shared totals over 0.4 s each.
	/// </summary>
	IEnumerator AnimateValues()
	{
		LeanTween.scale(earnedKP.gameObject,Vector2.one * 1.3f,0.2f).setLoopPingPong().setLoopCount(2);
		yield return new WaitForSeconds(0.4f);
		LeanTween.scale(totalKP.gameObject,Vector2.one * 1.3f,0.2f).setLoopPingPong().setLoopCount(2);
		yield return new WaitForSeconds(0.4f);
			Methods.AnimateText(this,CashReward,0,Constants.currentCash,0.4f);
		yield return new WaitForSeconds(0.4f);
			Methods.AnimateText(this,TotalReward,0,Constants.currentCoin,0.4f);
	}
	
	/// <summary>
	/// On game over it waits the full waitTime (one second plus the rest) before syncing; on a win
	/// it waits one frame. A successful sync shows the server's kill-point total and slides in the
	/// bottom area and main screen, whose completion callback starts the reward animation.
	/// </summary>
	IEnumerator ServerCallMissionComplete (int cashToGive, int goldToGive, int killPointsToGive, int xpToGive) 
	{
		if(Constants.isGameOver)
		{
			yield return new WaitForSeconds (1.0f);
			yield return new WaitForSeconds (waitTime - 1.0f);
		} else
			yield return null;

		ServerCallHandler.SyncMissionComplete (this, 	EnergyManager.EnergyValue, 
		                                              	HealthManager.HealthValue, 3f,
		                                              	killPointsToGive, xpToGive, goldToGive, cashToGive,
		                                              	1, Constants.Selected_Level, 
		                                              	delegate(ServerConstants.ResponceStatusCodes code, string msg) {
			switch (code) {
			case ServerConstants.ResponceStatusCodes.Success:
				
				totalKP.text = Constants.CachedServerData_GangBO.killPoints.ToString ();
				
				BottomArea.MoveToPostion (0,false,0.2f);
				
				MainScreen.MoveToPostion (0,false,0.6f,AnimationCall);
				
				#region GA
				GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:PlayArrow:MissionScreen:Mission" + Constants.Selected_Level.ToString() + ":Result");
				#endregion
				
				break;
			default:
				errorScreen.ShowErrorScreen (msg, delegate() {
					// Restarting the coroutine resends the same values and, after a loss, waits
					// the full delay again.
					StartCoroutine(ServerCallMissionComplete(cashToGive, goldToGive, killPointsToGive, xpToGive));
				});
			
				break;
			}
			loadingScreen.MoveToPostion (1);
		});
		// Shows the loading overlay once the request is issued; the callback hides it again.
		loadingScreen.MoveToPostion (0);
	}
	#endregion
}
