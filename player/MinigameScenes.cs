using UnityEngine;

namespace GamePlayer
{
	public static class MinigameScenes
	{
		public static void Register()
		{
		}
	}
}
