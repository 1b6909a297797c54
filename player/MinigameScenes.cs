// Scene MiniGame (the fishing bonus game) and its prefabs PreFab/Minigame/*, built as the engine would load them.
using UnityEngine;

namespace GamePlayer
{
	/// <summary>
	/// Register hands builders to Host and Make rather than objects: nothing in this class creates
	/// a GameObject until one of those lambdas or the MiniGame method runs.
	/// </summary>
	public static class MinigameScenes
	{
		// In the order of MinigameScene.SCORE_KIND; each prefab is tagged Drop_Object_<name>.
		static readonly string[] Drops = { "Fish", "StarFish", "Mermaid", "Bomb", "Squid", "ItemBox" };

		/// <summary>
		/// Registers ten prefab builders: one per entry of Drops (six), then the score popup, the
		/// two sprite effects and the bet label.
		/// </summary>
		public static void Register()
		{
			Host.RegisterScene("MiniGame", MiniGame);
			foreach (string szName in Drops)
			{
				// Copies the loop variable so each lambda keeps its own name; under C# before
				// version 5 a foreach variable is shared by all closures, and every drop would be
				// built as the last one, ItemBox.
				string n = szName;
				Make.Prefab("PreFab/Minigame/" + n, () =>
				{
					GameObject go = Make.Obj(n);
					go.tag = "Drop_Object_" + n;
					// The sprite name is the drop name lower-cased with a mini_ prefix, so
					// StarFish gives mini_starfish and ItemBox gives mini_itembox.
					go.AddComponent<UISprite>().spriteName = "mini_" + n.ToLower();
					// Unity reports trigger contacts between 2D colliders only when at least one
					// of them has a Rigidbody2D, and the worker and floor boxes built below get
					// none.
					go.AddComponent<Rigidbody2D>();
					// Under the scene's root at 2/480 scale, 50 pixels come to 50 × 2/480 ≈ 0.21
					// world units a side.
					Box(go, 50f, 50f);
					return go;
				});
			}
			Make.Prefab("PreFab/Minigame/Effect_Score", () =>
			{
				GameObject go = Make.Obj("Effect_Score");
				go.AddComponent<Effect_Score>().m_Label = Make.Label("Score_Text", go);
				return go;
			});
			// Both one-shot effects share the Effect helper and differ only in object name and
			// sprite.
			Make.Prefab("PreFab/Minigame/Effect_Explosion", () => Effect("Effect_Explosion", "mini_explosion"));
			Make.Prefab("PreFab/Minigame/Effect_Drop_Destroy", () => Effect("Effect_Drop_Destroy", "mini_splash"));
			Make.Prefab("PreFab/Minigame/Bet_Label", () =>
			{
				GameObject go = Make.Obj("Bet_Label");
				Result_Board_Bet_Label bet = go.AddComponent<Result_Board_Bet_Label>();
				bet.m_Multiple = Make.Label("Multiple", go);
				bet.m_MultipleCalc = Make.Label("Multiple_Reward", go);
				return go;
			});
		}

		/// <summary>
		/// Builds a sprite-only effect carrying Effect_Destroy beside its UISprite; used for the
		/// explosion and the splash prefabs.
		/// </summary>
		static GameObject Effect(string szName, string szSprite)
		{
			GameObject go = Make.Obj(szName);
			go.AddComponent<UISprite>().spriteName = szSprite;
			go.AddComponent<Effect_Destroy>();
			return go;
		}

		// A trigger box sized in the UI's pixels (the UI root's scale makes them world units).
		static BoxCollider2D Box(GameObject go, float w, float h)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			// A trigger reports overlaps without the boxes pushing each other, so a caught drop
			// and the worker do not collide physically.
			box.isTrigger = true;
			box.size = new Vector2(w, h);
			return box;
		}

		static void MiniGame()
		{
			// NGUI's UIRoot: 2/480 world units a pixel; its panel is the 800-pixel-wide screen.
			GameObject root = Make.Obj("UI Root");
			// With 2/480 world units a pixel, the worker placed at y -170 sits at -170 × 2/480 ≈
			// -0.71 world units.
			root.transform.localScale = Vector3.one * (2f / 480f);
			UIPanel panel = root.AddComponent<UIPanel>();
			panel.width = 800f;

			// The scene component lives on its own child; the fields filled below are how the
			// labels, worker, touch area, option window and end screen are handed to it.
			MinigameScene scene = Make.Obj("MinigameScene", root).AddComponent<MinigameScene>();
			scene.m_TimeLabel = Make.Label("Time", root, "00'00''00");
			scene.m_ScoreLabel = Make.Label("Score", root, "0");

			scene.m_DropItem = Make.Obj("Drop_Item", root).AddComponent<Drop_Item>();
			// The list is copied from Drops, so it holds the same six names in SCORE_KIND order; a
			// change to Drops changes both the prefabs and this list.
			scene.m_DropItem.m_DropItemList = new System.Collections.Generic.List<string>(Drops);
			// One shared Effect parent is given to both the worker and the floor as m_Effect.
			GameObject effects = Make.Obj("Effect", root);

			// The worker catches what falls on it; the floor below it takes what it missed.
			GameObject worker = Make.Obj("Worker", root, true, 0f, -170f);
			worker.AddComponent<UI2DSprite>().spriteName = "worker";
			scene.m_Worker = worker.AddComponent<Worker>();
			scene.m_Worker.m_MinigameScene = scene;
			scene.m_Worker.m_Effect = effects;
			// States are passed in groups of four (a name, a number, a flag, extra arguments);
			// only move has its flag set, and none of the three carries extra arguments, unlike
			// Start_Anim and Show_Result.
			scene.m_Worker.m_Animator = Make.Animator(worker, true, "move", 0.5f, true, new object[0], "hit", 0.3f, false, new object[0], "explosion", 1f, false, new object[0]);
			// An 80×60 box against a 50×50 drop overlaps when their centres are within 40+25 = 65
			// pixels across and 30+25 = 55 pixels up or down.
			Box(worker, 80f, 60f);

			GameObject floor = Make.Obj("Floor", root, true, 0f, -250f);
			floor.AddComponent<Destroy_Drop_Item>().m_Effect = effects;
			// Centred at x 0 and 1000 pixels wide, it reaches 500 pixels each side of the middle,
			// 100 beyond each edge of the 800-pixel panel.
			Box(floor, 1000f, 60f);

			// While the finger is down on it, the worker follows the finger (press / drag X / release).
			GameObject touch = Make.Obj("Observe_Touch", root, false);
			Observe_Touch observe = touch.AddComponent<Observe_Touch>();
			observe.m_UIRootPanel = panel;
			observe.m_Worker = worker;
			// A collider is what lets taps reach this object (Player.Touchable checks it); 800×480
			// covers the whole screen. Unlike Box, it is not a trigger.
			touch.AddComponent<BoxCollider2D>().size = new Vector2(800f, 480f);
			scene.m_ObserverTouch = touch;

			// The start animation ("ready, go") starts play when it ends.
			GameObject start = Make.Obj("Start_Anim", root);
			start.AddComponent<UISprite>().spriteName = "mini_ready_go";
			start.AddComponent<MinigameScene_Start>().m_MinigameScene = scene;
			Make.Animator(start, true, "start", 3f, false, new object[] { 3f, "End_Anim" });

			// Options: pause, BGM/SFX toggles, continue, give up.
			scene.m_BtOption = Make.Button("Open_Option", root, scene, "onClickOptionButton").gameObject;
			GameObject option = Make.Obj("Option", root, false);
			scene.m_Option = option;
			Make.Label("Option_Title", option, csv: 40170);
			UI_Option ui = option.AddComponent<UI_Option>();
			ui.BGM_ON = Make.Button("BGM_ON", option, ui, "Click_BGM_ON").gameObject;
			ui.BGM_OFF = Make.Button("BGM_OFF", option, ui, "Click_BGM_OFF").gameObject;
			ui.SFX_ON = Make.Button("SFX_ON", option, ui, "Click_SFX_ON").gameObject;
			ui.SFX_OFF = Make.Button("SFX_OFF", option, ui, "Click_SFX_OFF").gameObject;
			Make.Button("Continue", option, scene, "onClickContinue");
			Make.Button("Give_Up", option, scene, "onClickGiveUp");

			// The end: the item box opening (where one was caught), the result board, the share button.
			GameObject end = Make.Obj("UI_End", root, false);
			end.AddComponent<UISprite>().spriteName = "mini_end_bg";
			scene.m_UIEnd = end;

			GameObject board = Make.Obj("Result_Board", end, false);
			scene.m_ResultBoardObj = board;
			// The chained assignment stores the same Result_Board both in the scene's
			// m_ResultBoard and in rb.
			Result_Board rb = scene.m_ResultBoard = board.AddComponent<Result_Board>();
			rb.m_TimeScore = Make.Label("Play_Time", board);
			rb.m_TimeScoreReward = Make.Label("Time_Reward", board);
			rb.m_GetScoreFish = Make.Label("Fish_Count", board);
			rb.m_GetScoreSquid = Make.Label("Squid_Count", board);
			rb.m_GetScoreMermaid = Make.Label("Mermaid_Count", board);
			rb.m_GetScoreStarFish = Make.Label("StarFish_Count", board);
			rb.m_GetScoreReward = Make.Label("Score_Reward", board);
			rb.m_ItemBoxReward = Make.Label("ItemBox_Reward", board);
			rb.m_TotalScoreReward = Make.Label("Total_Reward", board);
			GameObject box = Make.Obj("ItemBox", board);
			rb.m_ItemBox = box.AddComponent<Result_Board_ItemBox>();
			rb.m_ItemBox.m_ItemboxReward = Make.Label("ItemBox_Bonus", box);
			rb.m_ItemBox.m_XItemBox = Make.Sprite("ItemBox_None", box, "mini_itembox_x").gameObject;
			rb.m_ItemBox.m_OItemBox = Make.Sprite("ItemBox_Got", box, "mini_itembox_o").gameObject;

			GameObject bet = Make.Obj("Bet_Roulette", board, false);
			Result_Board_Bet roulette = bet.AddComponent<Result_Board_Bet>();
			roulette.m_MinigameScene = scene;
			// Adds Firework_1 to Firework_3 in that order, all sharing the mini_firework sprite.
			for (int i = 1; i <= 3; i++) roulette.m_Fireworks.Add(Make.Sprite("Firework_" + i, bet, "mini_firework", false).gameObject);
			rb.m_BetObj = bet;
			rb.m_BetButton = Make.Button("Bet", board, scene, "onClickBet").gameObject;
			rb.m_BetButton.AddComponent<Bt_Bet>().m_MinigameScene = scene;
			rb.m_StopButton = Make.Button("Stop", board, scene, "onClickStop", null, false).gameObject;
			rb.m_CloseButton = Make.Button("Close", board, scene, "onClickClose").gameObject;

			// The item got from the box; its animation (or a tap) shows the result board.
			GameObject item = Make.Obj("Show_Result", end, false);
			scene.m_ResultItem = item;
			item.AddComponent<Result_Item>().Result_Board = board;
			Make.Animator(item, true, "open", 2f, false, new object[] { 2f, "ActiveResultBoard" });
			Make.Sprite("Light", item, "mini_light").gameObject.AddComponent<MinigameScene_RotateZ>();
			scene.m_ItemGain = Make.Sprite("ItemGain", item, "mini_itembox").gameObject;
			// GetComponent returns the Result_Item added above, so the tap reaches the component
			// that holds Result_Board.
			Make.Wire(item, item.GetComponent<Result_Item>(), "ActiveResultBoard");

			GameObject share = Make.Obj("Share", end, false);
			share.AddComponent<UI2DSprite>().spriteName = "bt_share";
			Make.Wire(share, scene, "onClickShareAnimation");
			Share_Animation_Button sb = scene.m_ShareAnimationButton = share.AddComponent<Share_Animation_Button>();
			sb.aniObject = Make.Sprite2D("Share_Ani", share, "share_ani").gameObject.AddComponent<Share_Animation_Button_Ani>();
			sb.textLabel = Make.Label("Share_Text", share);
			sb.textLabel.gameObject.AddComponent<Share_Animation_Button_Text>();
			// m_ShareAnimation and m_ShareAnimationButton refer to the same object, one as its
			// GameObject and one as its component.
			scene.m_ShareAnimation = share;
		}
	}
}
