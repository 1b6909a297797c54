// Stand-in for the Soomla Store plug-in (in-app billing) and its core log (SoomlaUtils).
// Billing is not rebuilt: the market answers every purchase unpaid (on the next frame) unless a test
// sets StoreInventory.TestPays.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogError(string tag, string message) { Debug.Log("SOOMLA " + tag + " error: " + message); }
	}
}

namespace Soomla.Store
{
	public class PurchasableVirtualItem
	{
		public string ItemId { get; private set; }
		public PurchasableVirtualItem(string itemId) { ItemId = itemId; }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount { get; private set; }
		public VirtualCurrencyPack(string itemId, int currencyAmount) : base(itemId) { CurrencyAmount = currencyAmount; }
	}

	// Named by the game's unused handlers only.
	public class VirtualCurrency { }
	public class VirtualGood { }
	public class EquippableVG { }
	public class UpgradeVG { }

	public interface IStoreAssets
	{
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public static class StoreEvents
	{
#pragma warning disable 67 // billing support, refunds, restores, balances and store errors never happen here
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static event Action<PurchasableVirtualItem> OnMarketRefund;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action OnBillingSupported;
		public static event Action OnBillingNotSupported;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static event Action OnRestoreTransactionsStarted;
		public static event Action<bool> OnRestoreTransactionsFinished;
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<int> OnUnexpectedStoreError;
		public static event Action OnIabServiceStarted;
		public static event Action OnIabServiceStopped;
#pragma warning restore 67

		internal static void Initialized() { OnSoomlaStoreInitialized?.Invoke(); }
		internal static void IabService(bool bStarted)
		{
			Action a = bStarted ? OnIabServiceStarted : OnIabServiceStopped;
			a?.Invoke();
		}
		internal static void PurchaseStarted(PurchasableVirtualItem pvi) { OnMarketPurchaseStarted?.Invoke(pvi); }
		internal static void MarketAnswered(PurchasableVirtualItem pvi, bool bPaid)
		{
			if (!bPaid)
			{
				OnMarketPurchaseCancelled?.Invoke(pvi);
				return;
			}
			OnMarketPurchase?.Invoke(pvi, "", new Dictionary<string, string>());
			// A paid purchase here only raises these events. No currency is credited and
			// OnCurrencyBalanceChanged never fires, while Soomla gives the pack's currency amount
			// to the balance.
			OnItemPurchased?.Invoke(pvi, "");
		}
	}

	public static class StoreInfo
	{
		public static readonly List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.CurrencyPacks.Clear();
			// Only currency packs are registered here, so StoreInfo lists nothing else.
			StoreInfo.CurrencyPacks.AddRange(assets.GetCurrencyPacks());
			Debug.Log("SOOMLA store initialized: " + StoreInfo.CurrencyPacks.Count + " currency packs");
			StoreEvents.Initialized();
		}

		public static void StartIabServiceInBg() { StoreEvents.IabService(true); }
		public static void StopIabServiceInBg() { StoreEvents.IabService(false); }
	}

	public static class StoreInventory
	{
		/// <summary>Set by tests only: the market then pays the purchase. Otherwise every purchase is left unpaid.</summary>
		public static bool TestPays;

		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem pvi = StoreInfo.CurrencyPacks.Find(p => p.ItemId == itemId);
			Debug.Log("SOOMLA buy " + itemId + (pvi == null ? ": no such item" : TestPays ? ": paid" : ": unpaid"));
			// An unknown id only logs and returns here. Soomla's StoreInventory.BuyItem throws
			// VirtualItemNotFoundException for an unknown id.
			if (pvi == null) return;
			StoreEvents.PurchaseStarted(pvi);
			MarketDialog.Open(pvi, TestPays);
		}
	}

	// The market's dialog answers after BuyItem returns (the game counts on it): on the next frame.
	sealed class MarketDialog : MonoBehaviour
	{
		static MarketDialog s_Dialog;

		internal static void Open(PurchasableVirtualItem pvi, bool bPaid)
		{
			if (!s_Dialog)
			{
				GameObject go = new GameObject("SoomlaMarketDialog");
				DontDestroyOnLoad(go);
				s_Dialog = go.AddComponent<MarketDialog>();
			}
			s_Dialog.StartCoroutine(Answer(pvi, bPaid));
		}

		static IEnumerator Answer(PurchasableVirtualItem pvi, bool bPaid)
		{
			yield return null;
			StoreEvents.MarketAnswered(pvi, bPaid);
		}
	}
}
