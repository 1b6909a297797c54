/*
 * Turns the fixed amount table into currency packs in table order, each with the id "dia_" plus
 * its amount (for example, 45000 gives dia_45000).
 */
using Soomla.Store;

/*
 * 스토어 자산: 다이아 재화와 다이아 팩 6종 (CommonModule.ShopScene_InappPurchase 슬롯 1~6).
 */
public class iDiaAssets : IStoreAssets
{
	static readonly int[] s_iPackAmounts = { 45000, 26000, 12000, 5500, 3150, 1000 };

	public VirtualCurrencyPack[] GetCurrencyPacks()
	{
		VirtualCurrencyPack[] packs = new VirtualCurrencyPack[s_iPackAmounts.Length];
		for (int i = 0; i < packs.Length; i++)
		{
			int iAmount = s_iPackAmounts[i];
			packs[i] = new VirtualCurrencyPack("dia_" + iAmount, iAmount);
		}
		return packs;
	}
}
