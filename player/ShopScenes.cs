using UnityEngine;

namespace GamePlayer
{
	public static class ShopScenes
	{
		public static void Register()
		{
		}
	}
}
