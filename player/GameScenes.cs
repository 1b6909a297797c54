// Scene Game (a stage), built as the engine would load it; its prefabs are in GamePrefabs.cs.
// The field is in world units (1 = 100 px of the camera): our house left at -13.5, theirs right at 13.5,
// the camera slides between -1136 and 1136 px, the world is 3072 px wide.
using System.Collections.Generic;
using UnityEngine;

namespace GamePlayer
{
	public static class GameScenes
	{
		/// <summary>
		/// This empty event list is passed to Make.Animator for clips that raise no events.
		/// </summary>
		static readonly object[] None = new object[0];

		/// <summary>
		/// This registers the scene builder under "Game" along with every prefab builder that the
		/// stage's scripts load by path.
		/// </summary>
		public static void Register()
		{
			Host.RegisterScene("Game", Game);
			GamePrefabs.Register();
		}

		static void Game()
		{
			// GameScene sits on its own object, and almost every part built below is stored in one
			// of its fields. GameScene_Test gets a separate object.
			GameScene scene = Make.Obj("GameScene").AddComponent<GameScene>();
			Make.Obj("GameScene_Test").AddComponent<GameScene_Test>();

			// the camera: a tap on the field closes the upgrade panel, and after the game goes on
			GameObject cam = scene.m_Camera = Make.Obj("Camera");
			cam.AddComponent<BoxCollider2D>();
			// The init lambda disables Sliding_Camera, so the camera starts fixed.
			scene.m_Sliding_Camera = Make.Add<Sliding_Camera>(cam, s => s.enabled = false);
			Observe_Camera observe = cam.AddComponent<Observe_Camera>();
			Make.Wire(cam, scene, "ChangeSceneByGameOver");

			GameObject bgRoot = Make.Obj("GameScene_BG");
			scene.m_BG = Make.Add<GameScene_BG>(bgRoot, b => b.m_Camera = cam);
			Make.Obj("BG", bgRoot);
			// The layer sprites are the lowercased names: layer2, layer3 and sky_skill. The BG
			// object gets no renderer.
			foreach (string szLayer in new[] { "Layer2", "Layer3", "Sky_skill" })
				Make.Obj(szLayer, bgRoot).AddComponent<SpriteRenderer>().sprite = new Sprite(szLayer.ToLower());

			// ------------------------------------------------------------------ the field
			GameObject field = scene.m_Field = Make.Obj("Field");
			field.AddComponent<Field_Scale>();
			// This widget sets the field to 3072 by 480. Turret is handed this same widget as
			// m_Field.
			UIWidget world = Make.Add<UIWidget>(field, w => { w.width = 3072; w.height = 480; });
			// Shake_Field starts disabled.
			scene.m_Shake_Field = Make.Add<Shake_Field>(field, s => s.enabled = false);

			// The hit points face the middle of the field: +0.8 from our house and -0.8 from
			// theirs. Both fire points add +0.2 on x, so ours sits at 1.0 and theirs at -0.6.
			GameObject cat = scene.UserBuilding = House("Cat_House", field, -13.5f, 0.8f);
			GameObject dog = scene.EnemyBuilding = House("Dog_House", field, 13.5f, -0.8f);
			GameObject dogBody = Make.Obj("Dog_House_Body", dog);
			dogBody.AddComponent<SpriteRenderer>();
			// The enemy house body is given three sprites, dog_house_1 to dog_house_3.
			dogBody.AddComponent<Building_Enemy_Body>().bodySprites = new List<Sprite> { new Sprite("dog_house_1"), new Sprite("dog_house_2"), new Sprite("dog_house_3") };
			Make.Add<Turret>(Make.Obj("Turrets", field), t => t.m_Field = world);

			// Our units come out at x -12 and the enemy's at x 12.5. Each side has five lanes,
			// running from y -1.0 down to -1.4.
			Character_Spawn user = scene.m_Character_User = Spawn("User_Spawn", field, false, -12f);
			Character_Spawn enemy = scene.m_Character_Enemy = Spawn("Enemy_Spawn", field, true, 12.5f);
			// Enemy_Wave is given the enemy spawn.
			scene.m_Enemy_Wave = Make.Add<Enemy_Wave>(Make.Obj("Enemy_Wave", field), w => w.m_Character_Spawn = enemy);
			scene.m_Character_Ghost = Make.Obj("Character_Ghost", field).AddComponent<Character_Ghost>();
			scene.m_Character_Projectile = Make.Obj("Character_Projectile", field).AddComponent<Character_Projectile>();
			scene.m_Field_Effect = Make.Obj("Field_Effect", field).AddComponent<Field_Effect>();
			scene.m_Damage_Text = Make.Obj("Damage_Text", field).AddComponent<Damage_Text>();

			// ------------------------------------------------------------------ the interface
			GameObject root = Make.Obj("UI Root");
			root.AddComponent<AutoScale>();
			GameSceneUI ui = scene.m_pGameSceneUI = root.AddComponent<GameSceneUI>();

			GameObject dg = Make.Obj("Dia_Gold", root);
			Make.Add<GameSceneUI_Dia_Gold>(dg, d =>
			{
				d.m_DiaNumber = Make.Label("Dia_Number", dg);
				d.m_GoldNumber = Make.Label("Gold_Number", dg);
				d.m_GoldInfinity = Make.Sprite("Gold_Infinity", dg, "gold_infinity", false).gameObject;
			});

			GameObject gb = Make.Obj("Guage_Board", root);
			scene.m_GameSceneUI_Guage_Board = Make.Add<GameSceneUI_Guage_Board>(gb, g =>
			{
				g.Guage_user = Make.Sprite2D("Guage_user", gb, "guage_user").gameObject;
				g.Guage_enemy = Make.Sprite2D("Guage_enemy", gb, "guage_enemy").gameObject;
				g.m_UserEffectFire = Fires("Fire_User", gb);
				g.m_EnemyEffectFire = Fires("Fire_Enemy", gb);
			});
			Make.Label("Text_StageNumber", gb);

			// the tip: its animation loads the pools, then a tap goes on to the hero select or ready-go
			GameObject tip = scene.Tip_Window = Make.Sprite2D("Tip_Window", root, "popup_tip").gameObject;
			GameSceneUI_Tip tipUI = Make.Add<GameSceneUI_Tip>(tip, t => { t.m_GameScene = scene; t.m_Tip_Text = Make.Label("Tip_Text", tip); });
			Make.Animator(tip, true, "tip", 1f, false, new object[] { 0.5f, "DataLoading" });
			Make.Button("ReadyGoCheck", tip, tipUI, "ReadyGoCheck");

			GameObject buff = Make.Obj("Item_Buff", root);
			GameSceneUI_Item_Buff itemBuff = ui.m_pItemBuff = buff.AddComponent<GameSceneUI_Item_Buff>();
			itemBuff.m_SlotList = new List<GameObject>();
			// There are four slot indexes, all 0, one for each of the four buff slots. The slots
			// are inactive sprites with an empty sprite name.
			itemBuff.m_SlotIndexList = new List<int> { 0, 0, 0, 0 };
			for (int i = 1; i <= 4; i++) itemBuff.m_SlotList.Add(Make.Sprite("Buff_Slot_" + i, buff, "", false).gameObject);
			// This call must follow the slot loop. SelectWindow reads buff.m_SlotList[i / 2] and
			// would fail if the four slots did not exist yet.
			SelectWindow(scene, root, itemBuff);

			GameObject opt = scene.Option_Window = Make.Obj("Option_Window", root, false);
			Make.Label("Option_Title", opt, csv: 40170);
			GameSceneUI_Option option = opt.AddComponent<GameSceneUI_Option>();
			// The _ON fields get buttons that start active, and the _OFF fields get buttons that
			// start hidden. Each button's object name and method stay as given.
			option.BGM_ON = Make.Button("Turn_BGM_Off", opt, option, "Click_BGM_ON").gameObject;
			option.BGM_OFF = Make.Button("Turn_BGM_On", opt, option, "Click_BGM_OFF", null, false).gameObject;
			option.SFX_ON = Make.Button("Turn_SFX_Off", opt, option, "Click_SFX_ON").gameObject;
			option.SFX_OFF = Make.Button("Turn_SFX_On", opt, option, "Click_SFX_OFF", null, false).gameObject;
			Make.Button("MoveToShop", opt, scene, "MoveToShop");
			Make.Button("CloseOption", opt, scene, "CloseOption");
			// The scene keeps the open button's BoxCollider2D, taken from the button that
			// Make.Button built.
			scene.Option_Button_Collider = Make.Button("OpenOption", root, scene, "OpenOption").GetComponent<BoxCollider2D>();

			GameObject ready = scene.Ready_Go = Make.Obj("Ready_Go", root);
			// The ready-go clip lasts 2 s and does not loop. Its InActive event falls at the end.
			Make.Animator(ready, false, "ready_go", 2f, false, new object[] { 2f, "InActive" });
			ready.AddComponent<GameSceneUI_ReadyGo>().p_GameScene = scene;
			GameObject vs = ui.m_pUIHeroVSBoss = Make.Sprite2D("HeroVSBoss", root, "hero_vs_boss", false).gameObject;
			// HeroVSBoss starts hidden and idle loops on it. Its 2 s HeroVSBoss clip raises Hide
			// at its end.
			Make.Animator(vs, true, "idle", 1f, true, None, "HeroVSBoss", 2f, false, new object[] { 2f, "Hide" });
			vs.AddComponent<ClipHides>();

			GameObject hb = scene.Hero_Board = Make.Obj("Hero_Board", root);
			GameSceneUI_Hero_Board heroBoard = ui.m_pHeroBoard = hb.AddComponent<GameSceneUI_Hero_Board>();
			heroBoard.m_SlotList = new List<GameSceneUI_Hero_Board_Slot>();
			// There are three hero slots, numbered 0 to 2, and all of them spawn through our
			// side's Character_Spawn.
			for (int i = 0; i < 3; i++) heroBoard.m_SlotList.Add(HeroSlot(hb, i, user));

			GameObject ub = Make.Obj("Unit_Board", root);
			ui.m_pUnitBoard = ub.AddComponent<GameSceneUI_Unit_Board>();
			// pOpen holds the stage at which each unit slot opens. Entry 0 is the worker (index
			// 31010). Entry i ≥ 1 is index 32000 + 10i. For example, i = 9 gives 32090, which is
			// cat_09, opening at stage 41.
			int[] pOpen = { 1, 1, 1, 3, 6, 11, 16, 21, 31, 41 };
			for (int i = 0; i < pOpen.Length; i++) UnitSlot(ub, i == 0 ? 31010 : 32000 + i * 10, pOpen[i], user);

			// The speed button is made with no target. Its onClick is then pointed at
			// GameSceneUI_Speed.onClick once that component exists.
			GameObject speed = Make.Button("Speed", root, null, null).gameObject;
			GameSceneUI_Speed speedUI = ui.m_pSpeed = Make.Add<GameSceneUI_Speed>(speed, s => s.m_TextSpeed = Make.Label("Speed_Text", speed));
			speed.GetComponent<UIButton>().onClick.Add(new EventDelegate(speedUI, "onClick"));

			// our house: a tap shows the upgrade panel; a gold upgrade shows the build gauge
			GameObject gauge = scene.Building_Guage = Make.Sprite2D("Building_Guage", root, "building_guage", false).gameObject;
			Make.Animator(gauge, true, "build", 1f, false, new object[] { 1f, "SetActiveFalse" });	// played over the build time
			gauge.AddComponent<Animator_Event>();
			Buiding_User house = cat.AddComponent<Buiding_User>();
			// This is the Animator that House set up on the cat house.
			house.m_BuildingAnimation = cat.GetComponent<Animator>();
			house.m_BuildingGuage = gauge;
			// The upgrade panel starts hidden. Observe_Camera holds it, so a tap on the field can
			// close it.
			GameObject up = observe.m_UpgradeButton = Make.Obj("Building_Upgrade", root, false);
			GameSceneUI_Building_Upgrade upgrade = ui.m_pBuildUpgrade = up.AddComponent<GameSceneUI_Building_Upgrade>();
			upgrade.m_Buiding_User = house;
			upgrade.m_GoldButton = Make.Button("UpgradeGold", up, upgrade, "UpgradeGold");
			upgrade.m_GoldLabel = Make.Label("UpgradeGold_Price", up);
			upgrade.m_DiaButton = Make.Button("UpgradeDia", up, upgrade, "UpgradeDia");
			upgrade.m_DiaLabel = Make.Label("UpgradeDia_Price", up);
			// GameSceneUI_Buiding gets the same upgrade panel. The BoxCollider2D added after it is
			// what lets a tap on the house register.
			scene.UI_Building = Make.Add<GameSceneUI_Buiding>(cat, b => b.m_UpgradeButton = up);
			cat.AddComponent<BoxCollider2D>();

			GameObject tutorial = Make.Obj("Tutorial", root, false);
			// The tutorial starts hidden, with a collider over it.
			tutorial.AddComponent<BoxCollider2D>();
			ui.m_pTutorial = Make.Add<GameSceneUI_Tutorial>(tutorial, t => t.m_Label = Make.Label("Tutorial_Text", tutorial));
			ui.m_pBossCount = Make.Obj("Boss_Count", root).AddComponent<GameSceneUI_Boss_Count>();
			scene.Danger = Alert("Danger", root);
			scene.Warning = Alert("Warning", root);

			// the result: boards, ad and share buttons, the free-diamond popup
			scene.Result_Victory = Result("Result_Victory", root);
			// Stars has four clips, Star_0 to Star_3, none of which loop.
			Make.Animator(Make.Obj("Stars", scene.Result_Victory), true, "Star_0", 1f, false, None,
				"Star_1", 1f, false, None, "Star_2", 1f, false, None, "Star_3", 1f, false, None);
			scene.Result_Defeat = Result("Result_Defeat", root);
			GameObject etc = Make.Obj("Result_Reward_Etc", root);
			GameSceneUI_Result_Reward_Etc reward = scene.Result_Reward_Etc = etc.AddComponent<GameSceneUI_Result_Reward_Etc>();
			// The ad button and the share button both start hidden. Make.Wire ties each one to its
			// component's click method.
			GameObject ad = reward.playAdAnimation = Make.Sprite2D("PlayAd", etc, "bt_play_ad", false).gameObject;
			Make.Wire(ad, ad.AddComponent<GameSceneUI_Play_Ad_Animation_Button>(), "ClickPlayAdAnimation");
			reward.playAdLabel = Make.Label("PlayAd_Text", ad);
			GameObject share = reward.shareAnimation = Make.Sprite2D("ShareRecording", etc, "bt_share", false).gameObject;
			GameSceneUI_Share_Animation_Button shareButton = share.AddComponent<GameSceneUI_Share_Animation_Button>();
			// The share button's animation component sits on the same object as the button.
			shareButton.aniObject = share.AddComponent<GameSceneUI_Result_Reward_Etc_Bt_Ani>();
			shareButton.textLabel = Make.Label("Share_Text", share);
			shareButton.textLabel.gameObject.AddComponent<GameSceneUI_Share_Animation_Button_Text>();
			Make.Wire(share, shareButton, "ClickShareRecoding");

			// The free-diamond popup starts hidden. Its three buttons call the scene's Twitter,
			// Facebook and close methods.
			GameObject free = Make.Sprite2D("Free_Popup", root, "popup_free", false).gameObject;
			scene.m_Free_Popup = Make.Add<Free_Popup>(free, p => { p.titleText = Make.Label("Free_Title", free); p.bodyText = Make.Label("Free_Body", free); });
			Make.Button("ShareTwitter", free, scene, "ClickFreePopupTwitter");
			Make.Button("ShareFacebook", free, scene, "ClickFreePopupFacebook");
			Make.Button("CloseFreePopup", free, scene, "CloseFreePopup");
			scene.Screen_Lock = Make.Sprite2D("Screen_Lock", root, "screen_lock", false).gameObject;
			// Screen_Lock starts hidden and carries TouchLock.
			scene.Screen_Lock.AddComponent<TouchLock>();

			// the minimap: icons of what is on the field, the camera's view; pressing and dragging moves the camera
			UI2DSprite map = Make.Sprite2D("Mini_Map", root, "minimap");
			// The minimap is 254 by 40. Against the 3072-wide world, one minimap pixel spans about
			// 12.1 world pixels.
			map.width = 254;
			map.height = 40;
			GameSceneUI_Mini_Map mini = scene.m_pGameSceneUI_Mini_Map = map.gameObject.AddComponent<GameSceneUI_Mini_Map>();
			// The minimap is given the camera, the field and its view rectangle.
			mini.m_Camera = cam;
			mini.m_CameraField = field;
			mini.m_MinimapView = Make.Sprite2D("Minimap_View", map.gameObject, "minimap_view").gameObject;
			Make.Trigger(map.gameObject, mini);
		}

		// A house: hit and fire points toward the field, its minimap icon, its animations.
		static GameObject House(string name, GameObject field, float x, float hitX)
		{
			// Both houses stand at y -1.2. Only x and the hit side differ between them.
			GameObject go = Make.Obj(name, field, true, x, -1.2f);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name.ToLower());
			go.AddComponent<Common_Building>();
			GamePrefabs.Points(go, hitX, 0.2f);
			// The icon path uses the lowercased name, so Cat_House loads
			// PreFab/MiniMap/icon_cat_house. m_bUnit is false for both houses.
			Make.Add<MiniMap_Unit>(go, m => { m.m_szPrefabName = "PreFab/MiniMap/icon_" + name.ToLower(); m.m_bUnit = false; });
			// Of the six clips, only Building_Damage (0.3 s) and Building_Destroy do not loop.
			Make.Animator(go, true, "Building_1", 1f, true, None, "Building_Damage", 0.3f, false, None, "Building_Upgrade", 1f, true, None,
				"Building_2", 1f, true, None, "Building_3", 1f, true, None, "Building_Destroy", 1f, false, None);
			go.AddComponent<Building_Animator>();
			return go;
		}

		// Where a side's units come out: five lanes.
		static Character_Spawn Spawn(string name, GameObject field, bool enemy, float x)
		{
			GameObject go = Make.Obj(name, field);
			Character_Spawn spawn = go.AddComponent<Character_Spawn>();
			spawn.m_Enemy = enemy;
			spawn.SpawnLocation = new Transform[5];
			// Lane i sits at y -1.0 - 0.1i, giving -1.0, -1.1, -1.2, -1.3 and -1.4, all at the
			// same x.
			for (int i = 0; i < 5; i++) spawn.SpawnLocation[i] = Make.Obj(name + "_" + (i + 1), go, true, x, -1.0f - 0.1f * i).transform;
			return spawn;
		}

		static GameObject[] Fires(string name, GameObject parent)
		{
			// Each gauge side gets three hidden fire sprites, named Fire_User_1 to Fire_User_3 or
			// Fire_Enemy_1 to Fire_Enemy_3.
			GameObject[] fires = new GameObject[3];
			for (int i = 0; i < 3; i++) fires[i] = Make.Sprite2D(name + "_" + (i + 1), parent, "fire", false).gameObject;
			return fires;
		}

		// Danger / Warning: shown for two seconds when the scene calls them.
		static GameObject Alert(string name, GameObject parent)
		{
			GameObject go = Make.Sprite2D(name, parent, name.ToLower(), false).gameObject;
			// The blink clip lasts 2 s and does not loop. SetActiveFalse falls at its end.
			Make.Animator(go, true, "blink", 2f, false, new object[] { 2f, "SetActiveFalse" });
			go.AddComponent<Animator_Event>();
			return go;
		}

		static GameObject Result(string name, GameObject parent)
		{
			// The sprite name is the lowercased name, such as result_victory. Each board gets a
			// time label and a diamond label.
			GameObject go = Make.Sprite2D(name, parent, name.ToLower(), false).gameObject;
			Make.Label("Time_text", go);
			Make.Label("Dia_text", go);
			return go;
		}

		// Hero_Select (opened by GameScene.Start) sits in Select_Window: heroes to toggle, buff items in
		// radio pairs (attack, HP, gold, speed) over the four buff slots; closing it goes on to ready-go.
		static void SelectWindow(GameScene scene, GameObject root, GameSceneUI_Item_Buff buff)
		{
			GameObject win = scene.Select_Window = Make.Obj("Select_Window", root);
			GameObject sel = scene.Hero_Select = Make.Obj("Hero_Select", win, false);
			// The nine hero buttons get m_iIndex values 33010 to 33090 and the sprites bt_char_01
			// to bt_char_09.
			for (int i = 1; i <= 9; i++)
			{
				Jalteren_UIButton b = Make.Button("Select_hero_0" + i, sel, null, null);
				b.normalSprite = "bt_char_0" + i;
				GameSceneUI_Select_Hero hero = b.gameObject.AddComponent<GameSceneUI_Select_Hero>();
				hero.m_iIndex = 33000 + i * 10;
				hero.m_Check = Make.Sprite("hero_0" + i + "_Check", b.gameObject, "check", false).gameObject;
				b.onClick.Add(new EventDelegate(hero, "onClick"));
			}
			GameSceneUI_Select_Item[] items = new GameSceneUI_Select_Item[8];
			for (int i = 0; i < 8; i++)
			{
				string szName = "item_0" + (i + 1);
				Jalteren_UIButton b = Make.Button("Select_" + szName, sel, null, null);
				b.normalSprite = szName;
				GameSceneUI_Select_Item item = items[i] = b.gameObject.AddComponent<GameSceneUI_Select_Item>();
				// The eight items get indexes 61010 to 61080. Items 2k and 2k + 1 share buff slot
				// k, so items 0 and 1 use slot 0 and items 6 and 7 use slot 3.
				item.m_iIndex = 61010 + i * 10;
				item.m_Count = Make.Label(szName + "_Count", b.gameObject).gameObject;
				item.m_Check = Make.Sprite(szName + "_Check", b.gameObject, "check", false).gameObject;
				item.m_ItemBuff = buff.m_SlotList[i / 2];
				item.m_ItemBuffSprite = item.m_ItemBuff.GetComponent<UISprite>();
				b.onClick.Add(new EventDelegate(item, "onClick"));
			}
			// i ^ 1 pairs the items as 0–1, 2–3, 4–5 and 6–7. This runs as a second loop because,
			// for an even i, its partner is only built after it.
			for (int i = 0; i < 8; i++)
			{
				items[i].m_RadioSlot = items[i ^ 1].gameObject;
				items[i].m_RadioCheck = items[i ^ 1].m_Check;
			}
			Make.Button("CloseSelect", sel, scene, "CloseSelect");
		}

		// A hero slot: summons its hero, then is the skill button; cool-time animations end in Inactive.
		static GameSceneUI_Hero_Board_Slot HeroSlot(GameObject board, int i, Character_Spawn user)
		{
			string n = "Hero_Slot_" + (i + 1);
			// Each hero slot starts with the bt_char_00 sprite and a disabled collider.
			GameObject go = Make.Sprite(n, board, "bt_char_00").gameObject;
			go.AddComponent<BoxCollider2D>().enabled = false;
			Jalteren_UIButton b = go.AddComponent<Jalteren_UIButton>();
			GameSceneUI_Hero_Board_Slot slot = go.AddComponent<GameSceneUI_Hero_Board_Slot>();
			b.onClick.Add(new EventDelegate(slot, "onClick"));
			slot.m_Button = b;
			slot.m_TextLv = Make.Label(n + "_Lv", go);
			slot.m_TextPrice = Make.Label(n + "_Price", go);
			slot.m_Character_Spawn = user;
			slot.m_CoolReady = Make.Sprite2D(n + "_Ready", go, "cool_ready").gameObject;
			// Each slot gets two hidden cooldown overlays, one for the skill and one for the hero.
			slot.m_SkillCoolTime = CoolTime(n + "_Skill_Cool", go);
			slot.m_HeroCoolTime = CoolTime(n + "_Hero_Cool", go);
			slot.m_iSlotNum = i;
			slot.m_Lock = Make.Sprite(n + "_Lock", go, "lock", false).gameObject;
			return slot;
		}

		static GameObject CoolTime(string name, GameObject parent)
		{
			GameObject go = Make.Sprite2D(name, parent, "cooltime", false).gameObject;
			// The cool clip lasts 1 s and does not loop. Its Inactive event falls at its end.
			Make.Animator(go, true, "cool", 1f, false, new object[] { 1f, "Inactive" });
			go.AddComponent<GameSceneUI_Hero_Board_Inactive_Cooltime>();
			return go;
		}

		// A unit slot: a press buys the unit (worker, cat_01..cat_09), locked until its stage is reached.
		static void UnitSlot(GameObject board, int index, int openStage, Character_Spawn user)
		{
			// The sprite name comes from the index. 31010 gives "worker", and 32030 gives (32030 -
			// 32000) / 10 = 3, which is "cat_03".
			string szTex = index == 31010 ? "worker" : "cat_0" + (index - 32000) / 10;
			string n = "Unit_" + szTex;
			GameObject go = Make.Sprite2D(n, board, "bt_" + szTex).gameObject;
			GameSceneUI_Unit_Board_Slot slot = go.AddComponent<GameSceneUI_Unit_Board_Slot>();
			slot.m_iOpenStage = openStage;
			slot.m_iIndex = index;
			slot.m_SlotLock = Make.Sprite(n + "_Lock", go, "lock", false).gameObject;
			slot.m_TextLevel = Make.Label(n + "_Lv", go);
			slot.m_TextPrice = Make.Label(n + "_Price", go);
			slot.m_Character_Spawn = user;
			// Unlike the hero slots' overlays, each unit slot's cooldown sprite starts active.
			slot.m_CoolTime = Make.Sprite2D(n + "_Cool", go, "cooltime").gameObject.AddComponent<GameSceneUI_Unit_Board_Slot_Cooltime>();
			Make.Trigger(go, slot);
		}
	}
}
