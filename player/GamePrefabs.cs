// Prefabs that the Game scene's scripts load by path: characters, turret, worker, ghosts, effects,
// projectiles, skill art, boss and minimap icons, maps. Art is a placeholder sprite of the right name.
using UnityEngine;

namespace GamePlayer
{
	public static class GamePrefabs
	{
		static readonly object[] None = new object[0];

		public static void Register()
		{
			Make.Prefab("PreFab/Character/worker", Worker);
			for (int i = 1; i <= 9; i++)
			{
				// The loop variable is copied into n so that each lambda keeps its own number. If
				// the lambdas captured i, they would all see its final value of 10 once the loop
				// ends.
				int n = i;
				// The names are built as "0" plus n, so this range must stay 1 to 9. Going to 10
				// would give "cat_010".
				Make.Prefab("PreFab/Character/cat_0" + n, () => Unit("cat_0" + n, false, false, "icon_cat"));
				// Only hero_05 gets dash true, so it is the only hero that receives Skill_Dash in
				// Unit.
				Make.Prefab("PreFab/Character/hero_0" + n, () => Unit("hero_0" + n, false, false, "icon_hero", n == 5));
				Make.Prefab("PreFab/Character/dog_0" + n, () => Unit("dog_0" + n, true, false, "icon_dog"));
				Make.Prefab("PreFab/Skill/skill_icon_0" + n, () => Art("skill_icon_0" + n));
				Make.Prefab("PreFab/Skill/hero_0" + n + "_SkillBG", () => SkillBG("hero_0" + n));
			}
			for (int i = 1; i <= 10; i++)
			{
				// ToString("00") pads the number, giving boss_01 to boss_10. The string is
				// declared inside the loop body, so each lambda captures its own copy.
				string szBoss = "boss_" + i.ToString("00");
				Make.Prefab("PreFab/Character/" + szBoss, () => Unit(szBoss, true, false, "icon_boss"));
			}
			Make.Prefab("PreFab/Turret/enemy_turret", () => Unit("enemy_turret", true, true, "icon_turret"));
			// ghost_cat and ghost_enemy get the self-ending ghost animation. ghost_hero and
			// ghost_boss are plain timed effects that last 1.5 seconds.
			foreach (string szGhost in new[] { "ghost_cat", "ghost_enemy" })
				Make.Prefab("PreFab/Character/" + szGhost, () => Ghost(szGhost));
			foreach (string szGhost in new[] { "ghost_hero", "ghost_boss" })
				Make.Prefab("PreFab/Character/" + szGhost, () => Effect(szGhost, 1.5f));

			foreach (string szShot in new[] { "arrow", "magic_ball", "dark_ball", "cannon_ball", "rock", "bone", "grenade" })
				Make.Prefab("PreFab/Effect/" + szShot, () => Shot(szShot));
			Make.Prefab("PreFab/Effect/typhoon", () => { GameObject go = Art("typhoon"); go.AddComponent<Skill_typhoon>(); return go; });
			Make.Prefab("PreFab/Effect/slow_ball", () => { GameObject go = Art("slow_ball"); go.AddComponent<Skill_Slow>(); return go; });
			for (int i = 1; i <= 3; i++)
			{
				string szHit = "hit_" + i;
				Make.Prefab("PreFab/Effect/" + szHit, () => Hit(szHit));
			}
			// Magic_8 and hero_06_skillback are held and released by their unit: they last longer than the skill
			foreach (string szEffect in new[] { "Magic_1", "Magic_2", "Magic_6", "Magic_9", "stone", "bomb_explosion", "building_destroy",
				"building_complete", "Dash_Left", "Dash_Right", "Magic_8", "hero_06_skillback" })
				Make.Prefab("PreFab/Effect/" + szEffect, () => Effect(szEffect, szEffect.StartsWith("Magic_8") || szEffect.StartsWith("hero") ? 10f : 1f));
			// The damage text has two TextMesh children, one named Damage and one named Damage_Bg,
			// both handed to Damage_Text_Effect.
			Make.Prefab("PreFab/Effect/DamageTextEffect", () =>
			{
				GameObject go = Make.Obj("DamageTextEffect");
				Damage_Text_Effect e = go.AddComponent<Damage_Text_Effect>();
				e.m_Label = Make.Obj("Damage", go).AddComponent<TextMesh>();
				e.m_LabelBg = Make.Obj("Damage_Bg", go).AddComponent<TextMesh>();
				return go;
			});

			Make.Prefab("PreFab/Common/Boss_Icon", () => Make.Sprite2D("Boss_Icon", null, "boss_icon").gameObject);
			foreach (string szIcon in new[] { "icon_worker", "icon_cat", "icon_hero", "icon_dog", "icon_boss", "icon_turret", "icon_cat_house", "icon_dog_house" })
				Make.Prefab("PreFab/MiniMap/" + szIcon, () => Make.Sprite2D(szIcon, null).gameObject);
			// These loops make 49 map prefabs, from Map0_0 to Map6_6. szMap is declared inside the
			// inner body, so each lambda keeps its own name.
			for (int n = 0; n <= 6; n++)
				for (int t = 0; t <= 6; t++)
				{
					string szMap = "Map" + n + "_" + t;
					Make.Prefab("Map/" + szMap, () => Art(szMap));
				}
		}

		// A sprite of that name (a world object: a SpriteRenderer).
		static GameObject Art(string name, GameObject parent = null, bool active = true, float x = 0f, float y = 0f, string sprite = null)
		{
			// The object is named by name, but it shows sprite when sprite is given. For example,
			// Unit passes "hp_bar" for an object named cat_01_Hp.
			GameObject go = Make.Obj(name, parent, active, x, y);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite ?? name);
			return go;
		}

		// A cat, hero, dog, boss or turret: body (its animation events reach Common_Unit through
		// Common_Unit_Body), hp bar, hit and fire points, minimap icon, skill icons.
		static GameObject Unit(string name, bool enemy, bool turret, string icon, bool dash = false)
		{
			GameObject root = Make.Obj(name);
			GameObject body = Art(name, root);
			// The arguments come in groups of clip, length, loop and an event list of time and
			// method pairs. For example, attack lasts 0.6 s, with Action_Attack_Point at 0.3 s and
			// Action_Attack_End at 0.6 s; the skill clip's events fall at 0.4 s and 0.8 s.
			Make.Animator(body, true, "move", 0.6f, true, None,
				"attack", 0.6f, false, new object[] { 0.3f, "Action_Attack_Point", 0.6f, "Action_Attack_End" },
				"hit", 0.3f, false, None,
				"skill", 0.8f, false, new object[] { 0.4f, "Action_Skill_Attack_Point", 0.8f, "Action_Skill_Attack_End" },
				"victory", 1f, true, new object[] { 0.5f, "Active_Victory_Icon" },
				"destroy", 1f, false, None);
			// The victory icon starts inactive, 0.8 above the body. The looping victory clip
			// raises Active_Victory_Icon at 0.5 s.
			body.AddComponent<Common_Unit_Body>().Victory_Icon = Art("victory_icon", body, false, 0f, 0.8f);
			// The hp bar starts hidden, 0.6 above the root. The gauge kept by the unit is its
			// child, which shows the "hp_bar" sprite.
			GameObject bar = Make.Obj(name + "_Hp_Bar", root, false, 0f, 0.6f);
			Common_Unit unit = root.AddComponent<Common_Unit>();
			unit.m_Body = body;
			unit.m_Hp_Bar_Guage = Art(name + "_Hp", bar, true, 0f, 0f, "hp_bar");
			unit.m_Enemy = enemy;
			unit.m_Turret = turret;
			unit.m_Attack_Sound = "effect_attack";
			unit.m_Skill_Attack_Sound = "effect_skill";
			Points(root, 0f, 0.3f);
			root.AddComponent<MiniMap_Unit>().m_szPrefabName = "PreFab/MiniMap/" + icon;
			root.AddComponent<Skill_Icon>();
			if (dash) root.AddComponent<Skill_Dash>();
			return root;
		}

		/// <summary>
		/// Points is public because GameScenes.House uses it too. The hit point goes at (x, y) and
		/// the fire point at (x + 0.2, y + 0.1). For a unit called with (0, 0.3), that puts the
		/// fire point at (0.2, 0.4).
		/// </summary>
		public static Common_Target_Point Points(GameObject go, float x, float y)
		{
			Common_Target_Point tp = go.AddComponent<Common_Target_Point>();
			tp.hit_point = Make.Obj("hit_point", go, true, x, y).transform;
			tp.fire_point = Make.Obj("fire_point", go, true, x + 0.2f, y + 0.1f).transform;
			return tp;
		}

		// Walks to the water, fishes, brings the gold home.
		static GameObject Worker()
		{
			GameObject go = Make.Obj("worker");
			GameObject body = Art("worker", go);
			// The worker's three clips all loop and carry no events.
			Make.Animator(body, true, "move", 0.6f, true, None, "fish", 1f, true, None, "collect", 0.6f, true, None);
			Worker_Unit w = go.AddComponent<Worker_Unit>();
			w.m_Body = body;
			w.m_Hp_Bar = Make.Obj("worker_Hp_Bar", go, false, 0f, 0.6f);
			go.AddComponent<MiniMap_Unit>().m_szPrefabName = "PreFab/MiniMap/icon_worker";
			return go;
		}

		// Fades up and releases itself when its animation ends.
		static GameObject Ghost(string name)
		{
			GameObject go = Art(name);
			// The single ghost clip does not loop. Its DestroyObject event falls at 1 s, which is
			// the clip's end.
			Make.Animator(go, true, "ghost", 1f, false, new object[] { 1f, "DestroyObject" });
			go.AddComponent<Animator_Event>();
			return go;
		}

		/// <summary>
		/// seconds is the lifetime given to Destroy_WaitForTime. Callers here pass 1 for the listed
		/// effects (10 for Magic_8 and hero_06_skillback) and 1.5 for ghost_hero and ghost_boss.
		/// </summary>
		static GameObject Effect(string name, float seconds)
		{
			GameObject go = Art(name);
			go.AddComponent<Destroy_WaitForTime>().m_WaitTime = seconds;
			return go;
		}

		// A hit spark: its frames play, it fades and it releases itself.
		static GameObject Hit(string name)
		{
			GameObject go = Art(name);
			SpriteAnimator a = go.AddComponent<SpriteAnimator>();
			// Three frames, name_0 to name_2, play at 12 fps, so the frames take 0.25 s. The fade
			// starts at 0.2 s and lasts 0.2 s, ending at 0.4 s. DestroyObject points at the spark
			// itself.
			a.frames = new[] { new Sprite(name + "_0"), new Sprite(name + "_1"), new Sprite(name + "_2") };
			a.fps = 12;
			a.FadeOut = true;
			a.FadeOutStartTime = 0.2f;
			a.FadeOutDurationTime = 0.2f;
			a.DestroyObject = go;
			return go;
		}

		static GameObject Shot(string name)
		{
			GameObject go = Art(name);
			// Only rock, bone and grenade are marked curved. arrow, magic_ball, dark_ball and
			// cannon_ball are left uncurved.
			go.AddComponent<Projectile>().m_Curved = name == "rock" || name == "bone" || name == "grenade";
			return go;
		}

		// The hero's skill cut-in: its animation slows the game, then restores it and removes the prefab.
		static GameObject SkillBG(string hero)
		{
			GameObject root = Make.Obj(hero + "_SkillBG");
			// The root holds the animated child. For hero_03, the child is hero_03_Skill_Art and
			// shows the sprite hero_03_skill.
			GameObject go = Make.Sprite2D(hero + "_Skill_Art", root, hero + "_skill").gameObject;
			// Start_Skill_BG fires at 0 s and End_Skill_BG at 1 s, the clip's end.
			Make.Animator(go, true, "skill_bg", 1f, false, new object[] { 0f, "Start_Skill_BG", 1f, "End_Skill_BG" });
			go.AddComponent<GameSceneUI_hero_SkillBG>();
			return root;
		}
	}
}
