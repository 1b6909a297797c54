// Stand-in for the coupon server's client (Pritavan): there is no server here and no key for it,
// so every serial is refused.
using UnityEngine;

public static class PritavanApi
{
	public static bool isBonusEnabled(string serial)
	{
		Debug.Log("coupon server refused serial '" + serial + "'");
		return false;
	}
}
