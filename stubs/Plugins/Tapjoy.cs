// Stand-in for the Tapjoy SDK (offer-wall currency, placements, user level, actions): nothing is
// shown or earned; the SDK keeps what the game sets, the balance stays 0 and a shown placement logs.
using System;
using UnityEngine;

namespace Tapjoy
{
	public static class TapjoySdk
	{
		static int s_iBalance;

		public static int UserLevel { get; private set; }

		public static void SetUserLevel(int level) { UserLevel = level; }
		public static void ActionComplete(string actionId) { }

		/// <summary>Answers the balance of Tapjoy currency earned (none can be earned here).</summary>
		public static void GetCurrencyBalance(Action<int> onBalance) { onBalance(s_iBalance); }

		public static bool SpendCurrency(int amount)
		{
			if (amount <= 0 || amount > s_iBalance) return false;
			s_iBalance -= amount;
			return true;
		}
	}

	public class TJPlacement
	{
		public string Name { get; private set; }
		public TJPlacement(string name) { Name = name; }
		public void ShowContent() { Debug.Log("Tapjoy placement " + Name + " shown"); }
	}
}
