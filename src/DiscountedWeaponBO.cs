/// <summary>
/// The ship on promotion (Constants.discountedWeaponInfo, null when there is none).
/// </summary>
public class DiscountedWeaponBO
{
	// 1-based ship id.
	public int id;
	// Price in gold while the promotion lasts.
	public int discountedbuyingAmount;
}
