/*
 * Wraps the Tapjoy calls the game makes behind one instance: the user level, the stage-3 clear
 * action, and turning the Tapjoy currency balance into diamonds. GetTapjoyStock asks for the
 * balance, and its callback spends the whole of it and adds it to Data_Manager's diamonds only if
 * the spend succeeds, so a zero balance or a failed spend changes nothing.
 */
using UnityEngine;
using Tapjoy;

/*
 * Tapjoy: 유저 레벨(푸시 옵션), 보상 재화(다이아로 지급), 액션 완료, 광고 플레이스먼트.
 */
public class TapjoyHelper
{
	static TapjoyHelper s_Instance;

	// 스테이지 3 클리어 액션
	const string szStage3ClearAction = "stage3_clear";

	// 광고 플레이스먼트
	public static TJPlacement place_stage3X_clear = new TJPlacement("stage3X_clear");
	public static TJPlacement place_stage5X_clear = new TJPlacement("stage5X_clear");
	public static TJPlacement place_boss_failed = new TJPlacement("boss_failed");
	public static TJPlacement place_stage_failed = new TJPlacement("stage_failed");

	public static TapjoyHelper Instance
	{
		get
		{
			// The instance is created on first use and kept from then on.
			if (s_Instance == null)
				s_Instance = new TapjoyHelper();
			return s_Instance;
		}
	}

	public void SetUserLevel(int iLevel)
	{
		Debug.Log("TapjoyHelper.SetUserLevel(" + iLevel + ")");
		TapjoySdk.SetUserLevel(iLevel);
	}

	// Tapjoy 재화를 다이아로 지급합니다.
	public void GetTapjoyStock()
	{
		Debug.Log("TapjoyHelper.GetTapjoyStock()");
		TapjoySdk.GetCurrencyBalance(onCurrencyBalance);
	}

	void onCurrencyBalance(int iBalance)
	{
		Debug.Log("TapjoyHelper.onCurrencyBalance(" + iBalance + ")");
		if (iBalance > 0 && TapjoySdk.SpendCurrency(iBalance))
		{
			Debug.Log("  add Dia[" + iBalance + "]");
			Manager.Get_Data_Manager().Diamond += iBalance;
		}
	}

	public void engagedActionComplete()
	{
		Debug.Log("TapjoyHelper.engagedActionComplete()");
		TapjoySdk.ActionComplete(szStage3ClearAction);
	}
}
