using UnityEngine;

/// <summary>
/// The offer of the ship on promotion (Constants.discountedWeaponInfo). Buying it goes through the
/// server like any ship and then takes the discounted gold price.
/// </summary>
public class PromoScreenScript : MonoBehaviour
{
	public NewStoreScript store;

	public void OnBuyPressed_Old()
	{
		DiscountedWeaponBO promo = Constants.discountedWeaponInfo;
		int id = promo.id;
		int price = promo.discountedbuyingAmount;
		Constants.IAPEventFlowString = "Promo:Buy:Ship" + id;
		GAManager.LogDesignEvent(Constants.IAPEventFlowString);

		ServerCallHandler.BuyWeapon(this, id, delegate(ServerConstants.ResponceStatusCodes code, string msg, int itemId) {
			switch (code)
			{
			case ServerConstants.ResponceStatusCodes.Success:
				Constants.setIsGunUnLocked(id, true);
				Constants.decrementPlayerCoins(price);
				// The store shows the bought ship as owned if it is the one on screen.
				if (store.gunMoveCounter + 1 == id)
				{
					store.ButtonBuyGun.SetActive(false);
					store.BuyGunPanel.SetActive(false);
					store.ButtonquipGun.SetActive(true);
					store.lockUpgradeMenu.SetActive(false);
					store.ButtonUpgradeGun.SetActive(true);
				}
				store.updateCashCoin();
				store.PlayGunBuySound();
				GAManager.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
				break;
			case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
				store.ShowInAppPanel(true);
				break;
			case ServerConstants.ResponceStatusCodes.StoreNotEnoughCash:
				store.ShowInAppPanel(false);
				break;
			default:
				Debug.LogWarning("Promo ship not bought: " + msg);
				break;
			}
		});
	}
}
