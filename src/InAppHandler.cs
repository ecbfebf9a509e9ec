using System;

/// <summary>
/// In-app purchase wrapper. Buys a pack through Billing; a paid answer credits the pack to the
/// wallet, any other answer counts as cancelled and raises InAppCanceled.
/// </summary>
public static class InAppHandler
{
	public static event Action InAppCanceled;

	/// <summary>
	/// Buys the pack productId worth amount of cash (isCash) or gold. onCredited runs after a paid
	/// purchase has been credited.
	/// </summary>
	public static void Purchase(string productId, bool isCash, int amount, Action onCredited)
	{
		Billing.Purchase(productId, delegate(bool paid) {
			if (paid)
			{
				if (isCash)
					Constants.setPlayerCash(Constants.getPlayerCash() + amount);
				else
					Constants.incrementPlayerCoins(amount);
				GAManager.LogDesignEvent("IAP:" + productId + ":Success");
				onCredited();
			}
			else
			{
				GAManager.LogDesignEvent("IAP:" + productId + ":Cancel");
				if (InAppCanceled != null)
					InAppCanceled();
			}
		});
	}
}
