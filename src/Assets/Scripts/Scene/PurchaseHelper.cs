using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

/*
 * 해당 스크립트는 SOOMLA 콜백을 받을 수 있도록 게임오브젝트에 컴포넌트로 붙여야 주세요.
 */
public class PurchaseHelper : BaseCommonModule
{
// 실제 결제 아이템 다이아 갯수
	static int iDiamond;

	public PurchaseHelper ()
	{
	}

	// 최초 한번만..
	static bool isFirst = true;
	
	void Start()
	{
		Debug.Log ("PuschaseHelper.Start()");

		if( isFirst ) {

/*
* 기본적인 콜백들을 설정해 주어야 원하는 처리를 모두 하실 수 있습니다.
*/
			// Billing지원에 대한 콜백
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketRefund += onMarketRefund;
			
			// 인앱아이템 구입에 대한 콜백
			StoreEvents.OnItemPurchased += onItemPurchased;
			
			// 스토어 Billing이 지원되는지 여부에 대한 콜백
			StoreEvents.OnBillingSupported += onBillingSupported;
			StoreEvents.OnBillingNotSupported += onBillingNotSupported;
			
			// 마켓에 구매를 시도할 때 발생하는 콜백
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			
			// 아이템 구매를 시작할 때 발생하는 콜백
			StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
			
			// 재화 변화에 대한 이벤트(구매)
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			
			// 마켓 구매를 취소했을 때 발생하는 이벤트
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
			
			// 복원 트랜젝션 이벤트
			StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			
			// 스토어 초기화 되었을 시 호출 되는 이벤트
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			
			// 스토어 사용 중 발생한 오류 이벤트
			StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
			
			// Store BG Service 사용에 대한 이벤트
			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;

/*
* 이벤트 핸들러 함수들을 모두 설정한 이후에 스토어를 초기화 합니다.
*/
			SoomlaStore.Initialize(new iDiaAssets());
		}
		
		isFirst = false;
	}
	
	// Google Billing 기능을 활성화하는 함수
	public static void BeginShopping()
	{
		Debug.Log ("PuschaseHelper.BeginShopping()");
		SoomlaStore.StartIabServiceInBg();
	}
	
	// 해당 함수는 Google Billing서비스의 리소스를 해제합니다.
	public static void EndShopping()
	{
		Debug.Log ("PuschaseHelper.EndShopping()");
		SoomlaStore.StopIabServiceInBg();
	}
	
	// 다이아 수량에 맞는 상품을 찾아 구매합니다.
	public static void Buy( int iDia )
	{
		Debug.Log ("PuschaseHelper.Buy(" + iDia + ")");
		
		foreach( VirtualCurrencyPack data in StoreInfo.CurrencyPacks ) {
			Debug.Log ("  amount(" + data.CurrencyAmount + ")");
			if( data.CurrencyAmount == iDia ) {
				Debug.Log ("     Buy()");
				StoreInventory.BuyItem( data.ItemId );
				break;
			}
		}
		
		// This is stored even when no pack matched. onItemPurchased later credits this value.
		iDiamond = iDia;
	}

	static void Restore()
	{
		Debug.Log ("PuschaseHelper.Restore()");
	}

////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	
/*
* StoreController 및 StoreInventory에 대한 이벤트와 관련된 콜백들입니다.
*/
	public void onUnexpectedStoreError( int errorCode )
	{
		SoomlaUtils.LogError ("ExampleEventHandler", "error with code: " + errorCode);
		
		Debug.Log ("PuschaseHelper.onUnexpectedStoreError(" + errorCode + ")");

		MobileNativeMessage msg = new MobileNativeMessage( Manager.Get_String_Index(36020), string.Empty);			
	}

	/// <summary>
	/// These handlers only log. Diamonds are credited in onItemPurchased alone.
	/// </summary>
	public void onMarketPurchase( PurchasableVirtualItem pvi, string payload, Dictionary<string,string> extra)
	{
		Debug.Log ("PuschaseHelper.onMarketPurchase(" + payload + ")");
	}
	public void onMarketRefund( PurchasableVirtualItem pvi )
	{
		Debug.Log ("PuschaseHelper.onMarketRefund()");
	}

	public void onItemPurchased( PurchasableVirtualItem pvi, string payload)
	{
		Debug.Log ("PuschaseHelper.onItemPurchased(" + payload + ")");
		Debug.Log ("  add Dia[" + iDiamond + ")");

		// The credit is the amount from the most recent Buy, not from pvi. Without an earlier Buy
		// the static default of 0 is added.
		AddDiamond( iDiamond );
	}
	public void onGoodEquipped( EquippableVG good )
	{
		Debug.Log ("PuschaseHelper.onGoodEquipped()");
	}
	public void onGoodUnequipped( EquippableVG good )
	{
		Debug.Log ("PuschaseHelper.onGoodUnequipped()");
	}
	public void onGoodUpgrade( VirtualGood good, UpgradeVG currentUpgrade )
	{
		Debug.Log ("PuschaseHelper.onGoodUpgrade()");
	}
	
	public void onBillingSupported()
	{
		Debug.Log ("PuschaseHelper.onBillingSupported()");
	}
	public void onBillingNotSupported()
	{
		Debug.Log ("PuschaseHelper.onBillingNotSupported()");
	}
	
	public void onMarketPurchaseStarted( PurchasableVirtualItem pvi )
	{
		Debug.Log ("PuschaseHelper.onMarketPurchaseStarted()");
	}
	public void onItemPurchaseStarted( PurchasableVirtualItem pvi )
	{
		Debug.Log ("PuschaseHelper.onItemPurchaseStarted()");
	}
	public void onMarketPurchaseCancelled( PurchasableVirtualItem pvi )
	{
		Debug.Log ("PuschaseHelper.onMarketPurchaseCancelled()");
	}
	
	public void onCurrencyBalanceChanged( VirtualCurrency virtualCurrency, int balance, int amountAdded )
	{
		Debug.Log ("PuschaseHelper.onCurrencyBalanceChanged()");
	}
	public void onGoodBalanceChanged( VirtualGood good, int balance, int amountAdded )
	{
		Debug.Log ("PuschaseHelper.onGoodBalanceChanged()");
	}
	
	public void onRestoreTransactionsStarted()
	{
		Debug.Log ("PuschaseHelper.onRestoreTransactionsStarted()");
	}
	public void onRestoreTransactionsFinished( bool success )
	{
		Debug.Log ("PuschaseHelper.onRestoreTransactionsFinished()");
	}
	
	public void onSoomlaStoreInitialized()
	{
		Debug.Log ("PuschaseHelper.onSoomlaStoreInitialized()");
	}
	
	public void onIabServiceStarted()
	{
		Debug.Log ("PuschaseHelper.onIabServiceStarted()");
	}
	public void onIabServiceStopped()
	{
		Debug.Log ("PuschaseHelper.onIabServiceStopped()");
	}
}
