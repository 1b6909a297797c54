// Scenes Loading, Main, Opening, Credit and Ending, built as the engine would load them.
using UnityEngine;

namespace GamePlayer
{
	public static class FrontScenes
	{
		public static void Register()
		{
			Host.RegisterScene("Loading", Loading);
		}

		// The logo: its animation plays the logo sound; LoadingScene fades in and goes on to Main.
		static void Loading()
		{
			GameObject root = Make.Obj("UI Root");
			root.AddComponent<AutoScale>();
			root.AddComponent<LoadingScene>();
			Make.Sprite2D("Logo", root, "logo");
			root.AddComponent<SceneTimeline>().At(0.1f, () => Manager.Get_Audio_Manager().Play_Logo_SFX());
		}
	}
}
