/*
 * On start, either offers an upgrade suggestion for the selected gun or sends pending item
 * upgrades to the server. A suggestion needs a shared flag and a finished post-play tutorial, and
 * appears only while the suggested stat is below level 10. Accepting it opens that upgrade
 * section, and declining sends the request. The request shows a wait screen and handles the reply:
 * cash, gold or update failures reset the pending upgrades, and no response or a busy server
 * offers retry or reset. Every reply refreshes the store's gun stats and currency.
 */
using UnityEngine;

public class ItemUpgradePanel : MonoBehaviour {

	/// <summary>
	/// Kept so that Retry and Reset can reuse the callback from the last request.
	/// </summary>
	System.Action onComplete;
	public AnimateTweenUsingPositionArray WaitScreen;
	public ErrorScreenHandler RetryScreen;
	public NewStoreScript store;
	public UpgradeSuggestionPopupHandler upgradeScreen;

	// Use this for initialization
	void Start () {
		if(Constants.shouldShowUpgradeSuggestion)
		{
			// Cleared first, so each time the flag is set the suggestion is considered once, even
			// when a check below returns early.
			Constants.shouldShowUpgradeSuggestion = false;

			if(!Tank3DMenuTutorialManager.IsPostPlayTutorialDone()) return;
			// The selected gun value is shifted down by one to index GunLevelPrice and the per-gun
			// stat levels.
			int selectedGun = PreferenceManager.getSelectedGun() - 1;
			int currentStatLevel = PreferenceManager.getAirGunDamageLevel(selectedGun);
			int cost = store.GunLevelPrice[selectedGun].GetDamageCost(currentStatLevel);

			// Types 0 to 3 pick damage, stability, clip size and zoom; any other type keeps the
			// damage values computed above.
			switch(Constants.UpgradeSuggestionType)
			{
				case 0:
					currentStatLevel = PreferenceManager.getAirGunDamageLevel(selectedGun);
					cost = store.GunLevelPrice[selectedGun].GetDamageCost(currentStatLevel);
					break;
				case 1:
					currentStatLevel = PreferenceManager.getAirGunStabilityLevel(selectedGun);
					cost = store.GunLevelPrice[selectedGun].GetStabilityCost(currentStatLevel);
					break;
				case 2:
					currentStatLevel = PreferenceManager.getAirGunCapacityLevel(selectedGun);
					cost = store.GunLevelPrice[selectedGun].GetClipSizeCost(currentStatLevel);
					break;
				case 3:
					currentStatLevel = PreferenceManager.getAirGunZoomLevel(selectedGun);
					cost = store.GunLevelPrice[selectedGun].GetZoomCost(currentStatLevel);
					break;
			}
			//Dont show upgrade pop-up if the suggested stat is already upgraded
			// Level 10 and up is taken as fully upgraded, so no popup appears.
			if(currentStatLevel >= 10)
			{
				return;
			}

			bool hasEnough = false;
			if(Constants.getPlayerCash() >= cost)
			{
				hasEnough = true;
			}
			upgradeScreen.Show(Constants.UpgradeSuggestionType, hasEnough, (bool showUpgrades) => {
				if(showUpgrades)
				{
					//Post popup accepted. Got to stats panel of relevant upgrade.
					store.MenuScript.MoveToUpgradeSection(Constants.UpgradeSuggestionType, hasEnough);
				}
				else
				{
					//Post popup ignored
					SendItemsUpgradeRequest(()=>{});
				}
			});
			
		}
		else
		{
			SendItemsUpgradeRequest(()=>{});
		}
	}

	public void SendItemsUpgradeRequest(System.Action onComplete)
	{
		// With nothing pending, the callback runs at once, with no server call and no wait screen.
		if(!ItemUpgradeManager.getIsUpgradePending())
		{
			onComplete();
			return;
		}

		this.onComplete = onComplete;
		WaitScreen.MoveToPostion(0);
		ItemUpgradeManager.UpgradeItems(this,(ServerConstants.ResponceStatusCodes code,string msg)=>{
			WaitScreen.MoveToPostion(1);
			switch(code)
			{
			case ServerConstants.ResponceStatusCodes.Success:
				if(onComplete != null)onComplete();
				break;
			case ServerConstants.ResponceStatusCodes.StoreNotEnoughCash:
			case ServerConstants.ResponceStatusCodes.FailToupdate:
				ItemUpgradeManager.Reset();
				if(onComplete != null)onComplete();
				break;
			case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
				ItemUpgradeManager.Reset();
				if(onComplete != null)onComplete();
				break;
			case ServerConstants.ResponceStatusCodes.NoResponce:
			case ServerConstants.ResponceStatusCodes.ServerBusy:
				RetryScreen.ShowErrorScreen(msg,Retry,Reset);
				break;
			}
			store.UpdateGunsStats(store.gunMoveCounter);
			store.updateCashCoin();
		}
		);
	}

	public void Retry()
	{
		SendItemsUpgradeRequest(this.onComplete);
	}

	public void Reset()
	{
		ItemUpgradeManager.Reset();
		onComplete();
		//reset the stats panle stuffs
		int selectedGun = PreferenceManager.getSelectedGun() - 1;
		store.UpdateGunsStats(selectedGun);
	}
}
