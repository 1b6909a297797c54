// Prefabs every scene uses: PreFab/Manager, PreFab/Common/Warning_Popup, and the sounds (blank clips).
using UnityEngine;

namespace GamePlayer
{
	public static class Common
	{
		/// <summary>
		/// Each name here becomes an audio clip registered under "Sound/SFX/" plus the name in
		/// Register. For example, "effect_popup" becomes "Sound/SFX/effect_popup". The lambda
		/// receives that name as n and builds a clip from it.
		/// </summary>
		public static readonly string[] SFX =
		{
			"effect_logo", "effect_click", "effect_unit_click", "effect_damage", "effect_building_start", "effect_building_remove",
			"effect_attack", "effect_skill", "effect_popup", "mini_0", "mini_1", "mini_2", "mini_bomb", "mini_bonusfish", "mini_fish",
			"mini_itembox", "mini_result", "mini_starfish", "mini_bet", "mini_fire"
		};

		public static readonly string[] BGM =
		{
			"bgm_main", "bgm_lobby", "bgm_boss", "bgm_minigame", "bgm_battle1", "bgm_battle2", "bgm_battle3", "bgm_battle4", "bgm_battle5"
		};

		/// <summary>
		/// Register builds none of the prefabs itself. Each Make call receives a path and a lambda,
		/// and the Manager and Warning_Popup objects are made only when those lambdas run.
		/// </summary>
		public static void Register()
		{
			foreach (string szName in SFX) Make.Placeholder("Sound/SFX/" + szName, n => new AudioClip(n));
			foreach (string szName in BGM) Make.Placeholder("Sound/BGM/" + szName, n => new AudioClip(n));

			Make.Prefab("PreFab/Manager", () =>
			{
				GameObject go = Make.Obj("Manager");
				go.AddComponent<Manager>();
				go.AddComponent<Scene_Manager>();
				Effect_Manager effects = go.AddComponent<Effect_Manager>();
				// The Manager's effect list holds effect_touch at index 0 and effect_star at index
				// 1. Each comes from Effect below and lasts one second.
				effects.Particle = new[] { Effect("effect_touch"), Effect("effect_star") };
				go.AddComponent<Audio_Manager>();
				go.AddComponent<PurchaseHelper>();
				go.AddComponent<SocialHelper>();
				return go;
			});

			Make.Prefab("PreFab/Common/Warning_Popup", () =>
			{
				GameObject go = Make.Obj("Warning_Popup");
				Warning_Popup popup = go.AddComponent<Warning_Popup>();
				popup.m_BgSprite = Make.Sprite2D("Warning_BG", go, "popup_warning");
				popup.m_Label = Make.Label("Warning_Text", go);
				return go;
			});
		}

		// An effect of the Manager's list: a sprite that releases itself after a while.
		static GameObject Effect(string szName)
		{
			GameObject go = Make.Obj(szName);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(szName);
			go.AddComponent<Destroy_WaitForTime>().m_WaitTime = 1f;
			return go;
		}
	}
}
