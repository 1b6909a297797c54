using UnityEngine;

public class ShopSlot_Dia : MonoBehaviour
{
	/// <summary>
	/// Passed unchanged to the in-app purchase call.
	/// </summary>
	public int iSlotNumber;
	
	// Add Diamond (Make to made inapp)
	public void AddDiamond()
	{
        /// 인앱 결제 구현
        CommonModule.ShopScene_InappPurchase(iSlotNumber);
		
	}
}
