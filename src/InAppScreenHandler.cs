using UnityEngine;

/// <summary>
/// The in-app purchase screen, on the object of NewStoreScript.IAPScreen. It shows the gold packs
/// or the cash packs as Constants.CashSelected says; each offer button (also sent by the store to
/// suggest the pack that covers a shortfall) buys its pack through InAppHandler.
/// </summary>
public class InAppScreenHandler : MonoBehaviour
{
	// Offer1..6, 6a, 6b are gold packs; Offer7..12, 12a, 12b are cash packs.
	static readonly string[] offerNames = {
		"Offer1", "Offer2", "Offer3", "Offer4", "Offer5", "Offer6", "Offer6a", "Offer6b",
		"Offer7", "Offer8", "Offer9", "Offer10", "Offer11", "Offer12", "Offer12a", "Offer12b"
	};
	// What each pack gives; the store's suggestion thresholds are these amounts.
	static readonly int[] packAmounts = {
		15, 30, 80, 165, 250, 520, 900, 2000,
		3750, 7500, 20000, 41250, 62500, 130000, 225000, 500000
	};
	const int FIRST_CASH_PACK = 8;

	public GameObject goldPacks;
	public GameObject cashPacks;
	// Names the pack being bought.
	public TextMesh selectedPackText;

	bool showingCash;

	void Start()
	{
		ShowTab(Constants.CashSelected);
	}

	void Update()
	{
		// The store may open the screen after only setting CashSelected.
		if (showingCash != Constants.CashSelected)
			ShowTab(Constants.CashSelected);
	}

	void ShowTab(bool cash)
	{
		showingCash = cash;
		goldPacks.SetActive(!cash);
		cashPacks.SetActive(cash);
	}

	void onGetCoins()
	{
		Constants.CashSelected = false;
		ShowTab(false);
	}

	void onGetCash()
	{
		Constants.CashSelected = true;
		ShowTab(true);
	}

	void BuyPack(int pack)
	{
		bool isCash = pack >= FIRST_CASH_PACK;
		Constants.CashSelected = isCash;
		ShowTab(isCash);
		selectedPackText.text = packAmounts[pack] + (isCash ? " CASH" : " GOLD");
		GAManager.LogDesignEvent(Constants.IAPEventFlowString + ":" + offerNames[pack]);
		string productId = (isCash ? "cash_pack_" + (pack - FIRST_CASH_PACK + 1) : "gold_pack_" + (pack + 1));
		InAppHandler.Purchase(productId, isCash, packAmounts[pack], RefreshWallet);
	}

	// Shows the new balance on the store and the menu after a paid purchase.
	void RefreshWallet()
	{
		NewStoreScript store = FindObjectOfType<NewStoreScript>();
		if (store != null)
			store.updateCashCoin();
		MainMenu menu = FindObjectOfType<MainMenu>();
		if (menu != null)
			menu.reloadCash();
	}

	void Offer1Selected() { BuyPack(0); }
	void Offer2Selected() { BuyPack(1); }
	void Offer3Selected() { BuyPack(2); }
	void Offer4Selected() { BuyPack(3); }
	void Offer5Selected() { BuyPack(4); }
	void Offer6Selected() { BuyPack(5); }
	void Offer6aSelected() { BuyPack(6); }
	void Offer6bSelected() { BuyPack(7); }
	void Offer7Selected() { BuyPack(8); }
	void Offer8Selected() { BuyPack(9); }
	void Offer9Selected() { BuyPack(10); }
	void Offer10Selected() { BuyPack(11); }
	void Offer11Selected() { BuyPack(12); }
	void Offer12Selected() { BuyPack(13); }
	void Offer12aSelected() { BuyPack(14); }
	void Offer12bSelected() { BuyPack(15); }
}
