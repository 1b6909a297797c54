using UnityEngine;

namespace GamePlayer
{
	public static class GameScenes
	{
		public static void Register()
		{
		}
	}
}
