// Scene Game (jobs 24-33, SpriteAnimator/AutoScale/Field_Scale of 36): a stage from the tip to the result.
using System;
using System.Linq;
using System.Text;
using GamePlayer;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads the Game scene from a fresh Session with a chosen stage and Data_Manager setup, plays it
/// through Session commands, and checks the battle by reading the screen, the Data_Manager and
/// GameScene._t. The battle is covered from the tip and select windows through units, heroes, enemy
/// waves, house upgrades and the pause window to the result board. Open writes the data before the
/// load, so the scene starts from it. Go, Begin and Watch script the usual opening taps and the
/// sampling of the screen. Gold figures follow from a start of 140 after the first worker, worker
/// prices that double, and the test panel's gold button, which adds 500 (140 + 500 = 640).
/// Time.timeScale is checked because speed items, the pause window and skill cut-ins all change it.
/// </summary>
public class GameTests
{
	static Data_Manager Data { get { return Manager.Get_Data_Manager(); } }

	// Game as SelectStage or Opening loads it: the Manager exists and the stage is chosen; the seed
	// makes the battle the same each run.
	static Session Open(int stage, Action<Data_Manager> setup = null, bool tutorialDone = true)
	{
		Session s = Session.Start();
		// The tutorial flag, the stage and any setup are all written before LoadScene, so the
		// scene reads them when it starts. Without tutorialDone the flag keeps the value a fresh
		// start gives it, which the tutorial cases expect to be 0.
		Manager.Get();
		if (tutorialDone) Data.m_bTutoial.Set(1);
		Data.m_iPlayStage = stage;
		if (setup != null) setup(Data);
		Host.LoadScene("Game");
		Host.Seed(1234);
		return s;
	}

	/// <summary>
	/// Own marks heroes as owned by setting bPlayable in their character data. Count sets how many
	/// of an item are in stock.
	/// </summary>
	static void Own(Data_Manager d, params int[] heroes) { foreach (int i in heroes) { CharDataNode n = d.GetCharData(i); n.bPlayable = true; } }
	static void Count(Data_Manager d, int item, int count) { CharDataNode n = d.GetCharData(item); n.iCount = count; }
	static string Text(Session s, string name) { return s.Get<UILabel>(name).text; }
	/// <summary>
	/// Matches by name over all scene objects and does not check whether the object is active.
	/// </summary>
	static bool Pooled(string name) { return Host.SceneObjects().Any(go => go.name == name); }

	// A tap on the tip, then ready-go (2 s) starts the battle.
	static readonly string[] Go = { "wait 1", "click ReadyGoCheck", "wait 2.1" };
	/// <summary>
	/// Runs Go and then the given commands in a single Run and returns all their output, so a
	/// trailing "look" reads the screen right after the battle starts.
	/// </summary>
	static string Begin(Session s, params string[] then) { return s.Run(Go.Concat(then).ToArray()); }

	// Looks at the screen every tenth of a second for a while: everything that showed.
	static string Watch(Session s, float seconds)
	{
		StringBuilder sb = new StringBuilder();
		// t grows by 0.1 until it reaches seconds, so Watch(s, 3f) takes about thirty looks; float
		// rounding can add one more.
		for (float t = 0f; t < seconds; t += 0.1f) sb.Append(s.Run("wait 0.1", "look"));
		return sb.ToString();
	}

	[Fact]
	public void Job24_BeforeBattle_TipPoolsHeroAndItemSelect_CloseGoesToReadyGo()
	{
		using (Session s = Open(2, d => { Own(d, 33010, 33020, 33040); Count(d, 61010, 1); Count(d, 61020, 2); }))
		{
			// At 0.1 s only the tip and the select window are set up. By 0.6 s, pooled copies of
			// the hero, damage-text and ghost prefabs exist.
			string look = s.Run("wait 0.1", "look");
			Assert.Contains("Tip_Text: \"Archer cats attack from far away.", look);		// [32020]
			Assert.Contains("Select_hero_01: sprite bt_char_01, button", look);
			Assert.Contains("Select_hero_05: sprite bt_char_05, gray, button (off)", look);	// not owned
			Assert.Contains("hero_03_Check: sprite check", look);						// selected before
			Assert.Contains("item_02_Count: \"2\"", look);
			Assert.Contains("Select_item_03: sprite item_03, gray, button (off)", look);
			Assert.False(Pooled("hero_09(Clone)"));
			s.Run("wait 0.5");
			Assert.True(Pooled("hero_09(Clone)") && Pooled("DamageTextEffect(Clone)") && Pooled("ghost_cat(Clone)"));

			s.Run("click Select_hero_01", "click Select_hero_02", "click Select_hero_04");
			// 33030 was selected before the window opened, so heroes 01 and 02 are added after it.
			// The click on 04 is refused because it would be a fourth.
			Assert.Equal(new[] { 33030, 33010, 33020 }, Data.m_pHeroSelect);
			Assert.False(s.IsActive("hero_04_Check"));			// three at most
			Assert.Equal("bt_char_01", s.Get<UISprite>("Hero_Slot_2").spriteName);
			// The second selected hero is saved under HeroSelect_1; the count starts at 0.
			Assert.Equal(33010, new IntEncrypt(0, "HeroSelect_1", true).Get());
			s.Run("click Select_hero_03");
			// Clicking 03 again removes it and the others move up, so hero 01 now fills slot 1.
			Assert.Equal(new[] { 33010, 33020 }, Data.m_pHeroSelect);
			Assert.Equal("bt_char_01", s.Get<UISprite>("Hero_Slot_1").spriteName);

			s.Run("click Select_item_01");
			Assert.Equal("sprite item_01", s.Shows("Buff_Slot_1"));
			s.Run("click Select_item_02");						// its radio partner takes the attack slot
			Assert.Equal("sprite item_02", s.Shows("Buff_Slot_1"));
			Assert.False(s.IsActive("item_01_Check"));
			Assert.Contains("gray", s.Shows("Select_item_01"));
			s.Run("click Select_item_03");
			Assert.False(s.IsActive("Buff_Slot_2"));

			s.Run("click ReadyGoCheck", "wait 3");				// the select window holds the ready-go
			Assert.False(s.IsActive("Tip_Window"));
			Assert.False(Data.m_bPlayGame);
			// CloseSelect lets the ready-go run: 2.1 s later the battle is on and the select
			// window is gone.
			s.Run("click CloseSelect", "wait 2.1");
			Assert.True(Data.m_bPlayGame);
			Assert.False(s.IsActive("Select_Window"));
			// Starting the battle with item 02 chosen uses one of the two in stock, and its attack
			// rate of 150 is now in the item buff.
			Assert.Equal(1, Data.GetCharData(61020).iCount);
			Assert.Equal(150, GameScene._t.GetItemBuff().GetIncAttackRate());
		}
	}

	[Fact]
	public void Job25_Battle_WorkersUnitsAndAHeroWithItsSkillWinTheStage()
	{
		using (Session s = Open(2))
		{
			s.Run(Go);
			Assert.Contains("Manager: playing bgm_battle1", s.Look());
			Assert.Equal("140", Text(s, "Gold_Number"));			// the first worker is paid from the stage's 150
			// Worked gold: 140 - 10 (second worker) - 20 (third worker) - 100 (hero in slot 1) =
			// 10. The next worker then costs 40.
			s.Run("click Unit_worker", "wait 1.1", "click Unit_worker", "click Hero_Slot_1");
			Assert.Equal("10", Text(s, "Gold_Number"));
			Assert.Equal("40", Text(s, "Unit_worker_Price"));
			StringBuilder seen = new StringBuilder();
			// Up to 40 rounds of 5 s, alternating cat_02 and cat_01, stop once the victory board
			// shows. Every sixth round, starting with the fourth, also taps slot 1, which by then
			// triggers the hero's skill.
			for (int i = 0; i < 40 && !s.IsActive("Result_Victory"); i++)
			{
				seen.Append(s.Run("wait 5", i % 2 == 0 ? "click Unit_cat_02" : "click Unit_cat_01", "look"));
				if (i % 6 == 3) seen.Append(s.Run("click Hero_Slot_1", "wait 0.1", "look"));
			}
			string all = seen.ToString();
			foreach (string szShown in new[] { "worker: sprite worker", "cat_01: sprite cat_01", "cat_02: sprite cat_02", "dog_01: sprite dog_01",
				"hero_03: sprite hero_03", "Damage: \"", "arrow(Clone): sprite arrow", "hit_1(Clone)", "ghost_enemy(Clone)",
				"hero_03_Skill_Art: sprite hero_03_skill", "Guage_enemy: sprite guage_enemy fill 0.", "Fire_Enemy_1: sprite fire", "Danger: sprite danger" })
				Assert.Contains(szShown, all);
			// 6.3 s after the loop ends, the enemy gauge reads empty and the victory board is up.
			Assert.Contains("Guage_enemy: sprite guage_enemy fill 0.00", s.Run("wait 6.3", "look"));
			Assert.Contains("Result_Victory: sprite result_victory", s.Look());
			Assert.True(GameScene._t.m_bVictory);
			Assert.StartsWith("01'", Text(s, "Time_text"));		// about a minute and a half
		}
	}

	[Fact]
	public void UnitBoard_CooldownAndGold_WorkerPriceDoublesToMax_WorkerBringsTenGoldTimesItemRate()
	{
		using (Session s = Open(2, d => Count(d, 61060, 1)))	// the gold item (+100%)
		{
			// The gold item is chosen and the battle starts. At 6 s the gold is still 140; by 8 s
			// the worker's first trip has added 10, doubled by the item to 20.
			s.Run("wait 1", "click Select_item_06", "click ReadyGoCheck", "click CloseSelect", "wait 2.1", "wait 6");
			Assert.Equal("140", Text(s, "Gold_Number"));
			s.Run("wait 2");									// the worker is back from the water
			Assert.Equal("160", Text(s, "Gold_Number"));
			s.Run("click Unit_cat_01", "click Unit_cat_01");	// the second within its 3 s cool time
			// Only one cat_01 is paid for: 160 - 30 = 130.
			Assert.Equal("130", Text(s, "Gold_Number"));
			s.Run("wait 3.1", "click Unit_cat_01", "click Unit_cat_02");
			// Once the cool time is over, cat_01 (30) and cat_02 (50) are both bought: 130 - 80 =
			// 50.
			Assert.Equal("50", Text(s, "Gold_Number"));
			Assert.Equal(3, GameScene._t.m_Character_User.Get_Children().Length);
			s.Run("click Unit_cat_02");							// 50 is enough, but not during its cool time
			Assert.Equal("50", Text(s, "Gold_Number"));
			s.Run("wait 5.1", "click Unit_cat_02", "click Unit_cat_01");	// 70 after a second trip: 20 left
			// The 20 left is short of cat_01's 30, so only cat_02 joins and the unit count goes
			// from 3 to 4.
			Assert.Equal("20", Text(s, "Gold_Number"));
			Assert.Equal(4, GameScene._t.m_Character_User.Get_Children().Length);

			// Three presses of the test panel's gold button give enough gold for every worker
			// price that follows.
			s.Run("gui 골드업", "gui 골드업", "gui 골드업");
			// The shown price doubles after each purchase, from 10 to 640. Seven purchases take
			// the worker count from 1 to 8, the maximum. After that the label reads MAX, and a
			// further tap takes no gold.
			foreach (string szPrice in new[] { "10", "20", "40", "80", "160", "320", "640" })
			{
				Assert.Equal(szPrice, Text(s, "Unit_worker_Price"));
				s.Run("click Unit_worker", "wait 1.1");
			}
			Assert.Equal("MAX", Text(s, "Unit_worker_Price"));
			Assert.Equal(8, GameScene._t.m_Character_User.m_iWorkerCount);
			int iGold = Data.Gold;
			s.Run("click Unit_worker");
			Assert.Equal(iGold, Data.Gold);
		}
	}

	[Fact]
	public void EnemyWaves_FromTheTables_TurretsOnTheirSide_DangerAndWarningBringMoreDogs()
	{
		using (Session s = Open(3))							// waves 101-105, a level 1 turret at the second place
		{
			s.Run("wait 0.1");
			Common_Unit turret = GameScene._t.m_Character_Enemy.Get_Children().Single();
			Assert.Equal("enemy_turret(Clone)", turret.name);
			// Before the battle the turret is the only enemy unit, at x 2.46 to two decimal
			// places.
			Assert.Equal(2.46f, turret.transform.position.x, 2);
			s.Run(Go);
			s.Run("wait 9.7");
			Assert.False(s.IsActive("dog_01"));
			s.Run("wait 0.4");									// wave 101 after its 10 s
			Assert.Equal(2, GameScene._t.m_Character_Enemy.Get_Children().Length);
			Assert.InRange(s.Find("dog_01").transform.position.x, 12.2f, 12.5f);	// out of their house

			GameScene._t.m_GameSceneUI_Guage_Board.Damage_Building(false, 400);	// the house below 90%
			Assert.True(s.IsActive("Danger") && s.IsActive("Fire_Enemy_1"));
			Assert.Equal(2, GameScene._t.m_Enemy_Wave.m_pWave_Other_List.Count);	// defense wave 102
			GameScene._t.m_GameSceneUI_Guage_Board.Damage_Building(false, 100);	// same phase: no more
			Assert.Equal(2, GameScene._t.m_Enemy_Wave.m_pWave_Other_List.Count);
			turret.Damage(0, 100);								// the turret below 70%
			Assert.True(s.IsActive("Warning"));
			Assert.Equal(4, GameScene._t.m_Enemy_Wave.m_pWave_Other_List.Count);	// tower wave 102
			s.Run("wait 2.1");
			Assert.False(s.IsActive("Danger"));
			turret.Damage(0, 1000);
			// A blow bigger than its remaining HP puts the turret's animator in the destroy state,
			// and the turret is inactive 1.1 s later.
			Assert.Equal("destroy", s.Find("enemy_turret").GetComponent<Animator>().currentState);
			s.Run("wait 1.1");
			Assert.False(s.IsActive("enemy_turret"));
		}
	}

	// Wave 112 is three dogs 42010 and one 42020: the order is a fair shuffle, each place as likely for the 42020.
	[Fact]
	public void EnemyWaves_MonstersComeInAnEvenlyShuffledOrder()
	{
		using (Session s = Open(6))
		{
			s.Run("wait 0.1");
			// Each of 400 rebuilds of defense wave 0 records where the single 42020 lands in the
			// list. A fair order gives about 100 per place, and 60 to 140 is the spread accepted.
			int[] iPlaces = new int[4];
			for (int i = 0; i < 400; i++)
			{
				GameScene._t.m_Enemy_Wave.m_pWave_Other_List.Clear();
				GameScene._t.m_Enemy_Wave.Add_DefenseWave(0);
				iPlaces[GameScene._t.m_Enemy_Wave.m_pWave_Other_List.FindIndex(w => w.m_iIndex == 42020)]++;
			}
			Assert.All(iPlaces, n => Assert.InRange(n, 60, 140));
		}
	}

	[Fact]
	public void Defeat_TheDogsBringOurHouseDown_BoardWithDiamonds_NothingSaved_ThenShop()
	{
		using (Session s = Open(2, d => d.m_iStage.Set(2)))
		{
			s.Run(Go);
			// With no cats bought, the battle runs in 5 s steps, for up to 150 s, until the defeat
			// board shows.
			for (int i = 0; i < 30 && !s.IsActive("Result_Defeat"); i++) s.Run("wait 5");
			string look = s.Run("wait 0.5", "look");
			Assert.Contains("Guage_user: sprite guage_user fill 0.00", look);
			Assert.Contains("Fire_User_3: sprite fire", look);
			Assert.Contains("Dia_text: \"1\"", look);			// (8 - 8 + 1) / 2, rounded up
			Assert.Contains("log: Tapjoy placement stage_failed shown", s.Output);
			Assert.DoesNotContain("worker: sprite worker", look);
			Assert.Equal("Building_Destroy", GameScene._t.UserBuilding.GetComponent<Animator>().currentState);
			// A defeat adds only the board's 1 diamond to 300. Stars, stage and minigame points
			// stay as they were.
			Assert.Equal(301, Data.Diamond);
			Assert.Equal(0, Data.m_iStarCount[1].Get());
			Assert.Equal(2, Data.m_iStage.Get());
			Assert.Equal(0, Data.MinigamePoint);
			s.Run("click Camera", "wait 1");
			Assert.Equal("Shop", s.Scene);
		}
	}

	[Fact]
	public void Job26_HeroForGold_OneAtATime_SkillAfterItsCoolTime_DeadHeroCoolsDown()
	{
		using (Session s = Open(2, d => { Own(d, 33010); d.AddHeroSelect(33010); }))
		{
			s.Run(Go);
			// Slot 1 costs 100 and slot 2 costs 150. Buying slot 1 leaves 140 - 100 = 40 and turns
			// that slot into the skill button.
			Assert.Equal("100", Text(s, "Hero_Slot_1_Price"));
			Assert.Equal("150", Text(s, "Hero_Slot_2_Price"));
			s.Run("click Hero_Slot_1");
			Assert.Equal("40", Text(s, "Gold_Number"));
			Assert.Equal("sprite bt_skill_03, button", s.Shows("Hero_Slot_1"));
			Assert.Contains("button (off)", s.Shows("Hero_Slot_2"));	// one hero at a time
			Assert.Contains("hero_03: sprite hero_03", s.Look());
			s.Run("click Hero_Slot_1", "wait 0.1");				// the skill waits 2 s
			Assert.False(s.IsActive("hero_03_Skill_Art"));
			s.Run("wait 2", "click Hero_Slot_1", "wait 0.1");
			Assert.True(s.IsActive("hero_03_Skill_Art") && s.IsActive("Screen_Lock") && s.IsActive("Sky_skill"));
			Assert.Equal(0.001f, Time.timeScale, 4);			// the cut-in holds the battle
			s.Run("wait 1.1");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(s.IsActive("hero_03_Skill_Art") || s.IsActive("Screen_Lock"));
			Assert.Contains("skill_icon_03(Clone): sprite skill_icon_03", s.Look());	// piercing
			Assert.True(s.IsActive("Hero_Slot_1_Skill_Cool"));

			s.Find("hero_03").GetComponentInParent<Common_Unit>().Die();	// as when the dogs bring it down
			string look = s.Run("wait 0.1", "look");
			Assert.Contains("ghost_hero(Clone): sprite ghost_hero", look);
			Assert.Contains("Hero_Slot_1: sprite bt_char_03", look);
			Assert.True(s.IsActive("Hero_Slot_1_Hero_Cool"));
			s.Run("gui 골드업", "click Hero_Slot_1");			// not during its 20 s
			Assert.Empty(GameScene._t.m_Character_User.Get_Children());
			// After the 20 s hero cool time the slot can summon again, and exactly one unit is on
			// the field.
			s.Run("wait 20");
			Assert.False(s.IsActive("Hero_Slot_1_Hero_Cool"));
			s.Run("click Hero_Slot_1");
			Assert.Single(GameScene._t.m_Character_User.Get_Children());
		}
	}

	// Each skill shows its own work: auras and buffs on the cats, projectiles, dashes, strikes on a dog in front.
	[Theory]
	[InlineData(33010, "Magic_1(Clone)")]
	[InlineData(33020, "Magic_2(Clone)")]
	[InlineData(33030, "skill_icon_03(Clone)")]
	[InlineData(33040, "bomb_explosion(Clone)")]
	[InlineData(33050, "Dash_Left(Clone)")]
	[InlineData(33060, "hero_06_skillback(Clone)")]
	[InlineData(33070, "typhoon(Clone)")]
	[InlineData(33080, "Magic_8(Clone)")]
	[InlineData(33090, "Magic_9(Clone)")]
	public void Job26_EachHeroSkill(int hero, string effect)
	{
		// DelHeroSelect(33030) removes the default choice, so the hero under test is alone in slot
		// 1.
		using (Session s = Open(2, d => { Own(d, hero); d.DelHeroSelect(33030); d.AddHeroSelect(hero); }))
		{
			s.Run(Go);
			s.Run("gui 골드업", "click Hero_Slot_1", "wait 2.1");
			Common_Unit pHero = GameScene._t.m_Character_User.Get_Children().Single();
			// A dog is spawned 1.2 units to the hero's right, so strikes and dashes have a target
			// when the skill starts.
			Common_Unit dog = GameScene._t.m_Character_Enemy.CharacterSpawn(42010, 1);
			dog.transform.localPosition = pHero.transform.localPosition + new Vector3(1.2f, 0f, 0f);
			Assert.DoesNotContain(effect, s.Look());
			s.Run("click Hero_Slot_1");
			// The effect must show in some look during the next 3 s, and by the end timeScale must
			// be back at 1.
			Assert.Contains(effect + ":", Watch(s, 3f));
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void Job27_HouseUpgrade_GoldTakesItsBuildTime_DiamondIsInstant_LevelThreeIsMax()
	{
		using (Session s = Open(2))
		{
			Begin(s, "click Cat_House", "wait 0.1");
			string look = s.Look();
			Assert.Contains("UpgradeGold: sprite bt_UpgradeGold, gray, button (off)", look);	// 140 of 150
			Assert.Contains("UpgradeGold_Price: \"150\"", look);
			Assert.Contains("UpgradeDia: sprite bt_UpgradeDia, button", look);
			Assert.Contains("UpgradeDia_Price: \"30\"", look);
			s.Run("click Cat_House");
			Assert.False(s.IsActive("Building_Upgrade"));
			// The gold button adds 500, so the 150 upgrade leaves 140 + 500 - 150 = 490.
			s.Run("click Cat_House", "gui 골드업", "click UpgradeGold");
			Assert.Equal("490", Text(s, "Gold_Number"));
			Assert.True(s.IsActive("Building_Guage"));
			Assert.Contains("button (off)", s.Shows("UpgradeGold"));		// one build at a time
			// The build finishes between 14.8 s and 15.1 s. Level 2 raises the house HP to 2300
			// and the worker cap to 11, and both prices double, to 300 and 60.
			s.Run("wait 14.8");
			Assert.Equal(1, GameScene._t.GetUI().m_pBuildUpgrade.m_Buiding_User.GetLevel());
			s.Run("wait 0.3");
			Assert.Equal(2, GameScene._t.GetUI().m_pBuildUpgrade.m_Buiding_User.GetLevel());
			Assert.False(s.IsActive("Building_Guage"));
			Assert.Equal(2300, Data.m_iUser_Build_MaxHp);
			Assert.Equal(2300, Data.m_iUser_Build_NowHp);
			Assert.Equal(11, GameScene._t.m_Character_User.m_iMaxWorkerCount);
			Assert.Equal("300", Text(s, "UpgradeGold_Price"));
			Assert.Equal("60", Text(s, "UpgradeDia_Price"));

			s.Run("click UpgradeGold", "wait 1", "click UpgradeDia");		// diamonds finish it at once
			Assert.Equal(3, GameScene._t.GetUI().m_pBuildUpgrade.m_Buiding_User.GetLevel());
			// Paying 60 diamonds out of 300 leaves 240. Level 3 raises the HP to 2640 and the
			// worker cap to 14.
			Assert.Equal(240, Data.Diamond);
			Assert.Equal(2640, Data.m_iUser_Build_MaxHp);
			Assert.Equal(14, GameScene._t.m_Character_User.m_iMaxWorkerCount);
			Assert.False(s.IsActive("Building_Guage"));
			look = s.Look();
			Assert.Contains("UpgradeGold_Price: \"MAX\"", look);
			Assert.Contains("UpgradeDia: sprite bt_UpgradeDia, gray, button (off)", look);
			// At level 3 the diamond button is off: a tap and 30 s change neither the diamonds nor
			// the level.
			s.Run("click UpgradeDia", "wait 30");
			Assert.Equal(240, Data.Diamond);
			Assert.Equal(3, GameScene._t.GetUI().m_pBuildUpgrade.m_Buiding_User.GetLevel());
			s.Run("click Camera");										// a tap on the field closes it
			Assert.False(s.IsActive("Building_Upgrade"));
		}
	}

	[Fact]
	public void Job28_SpeedItems_OptionsPauseByButtonEscapeAndFocus_BgmSfx_GiveUpToShop()
	{
		// With both speed items, the Speed button cycles X1, X2, X3 and back to X1, so four taps
		// end at X2.
		using (Session s = Open(2, d => { Count(d, 61090, 1); Count(d, 61100, 1); }))
		{
			s.Run(Go);
			Assert.Equal("X1", Text(s, "Speed_Text"));
			s.Run("click Speed");
			Assert.Equal(2f, Time.timeScale);
			s.Run("click Speed");
			Assert.Equal("X3", Text(s, "Speed_Text"));
			Assert.Equal(3f, Time.timeScale);
			s.Run("click Speed", "click Speed");
			Assert.Equal(2f, Time.timeScale);

			// The pause window sets timeScale to 0, and closing it restores the X2 speed. Escape
			// opens and closes the same window, and a focus event opens it.
			s.Run("click OpenOption", "wait 1");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("Pause", Text(s, "Option_Title"));
			s.Run("click CloseOption");
			Assert.Equal(2f, Time.timeScale);
			s.Run("key Escape");
			Assert.True(s.IsActive("Option_Window"));
			s.Run("key Escape");
			Assert.False(s.IsActive("Option_Window"));
			Assert.Equal(2f, Time.timeScale);
			s.Run("focus");											// back from another app
			Assert.True(s.IsActive("Option_Window"));
			Assert.Equal(0f, Time.timeScale);

			s.Run("click Turn_BGM_Off");
			Assert.DoesNotContain("playing bgm_battle1", s.Look());
			Assert.False(Data.m_bBGM.Get_Bool());
			s.Run("click Turn_BGM_On");
			Assert.Contains("Manager: playing bgm_battle1", s.Look());
			s.Run("click Turn_SFX_Off");
			Assert.True(s.IsActive("Turn_SFX_On"));
			Assert.False(Data.m_bSFX.Get_Bool());
			// Giving up from the pause window goes to Shop with timeScale back at 1.
			s.Run("click MoveToShop", "wait 1");
			Assert.Equal("Shop", s.Scene);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void Speed_WithoutTheSpeedItem_NoButton_X2ItemOnlyGoesToTwo()
	{
		using (Session s = Open(2))
		{
			Begin(s);
			Assert.False(s.IsActive("Speed"));
		}
		// With only item 61090, two taps go from X1 to X2 and back to X1. Without any speed item,
		// the button is hidden.
		using (Session s = Open(2, d => Count(d, 61090, 1)))
		{
			Begin(s, "click Speed", "click Speed");
			Assert.Equal("X1", Text(s, "Speed_Text"));
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void Job29_Victory_BoardStarsNextStagePoints_ShareRecording_ThenShop_Saved()
	{
		using (Session s = Open(2, d => d.m_iStage.Set(2)))
		{
			// The panel's win button ends the battle. 2 s later the camera sits at
			// m_fLimitCameraPos; the board shows only once 6.3 s have passed in all.
			Begin(s, "gui 승리", "wait 2");
			Assert.Equal(GameScene.m_fLimitCameraPos, s.Find("Camera").transform.localPosition.x);	// slid to their house
			Assert.False(s.IsActive("Result_Victory"));
			string look = s.Run("wait 4.3", "look");
			Assert.Contains("Result_Victory: sprite result_victory", look);
			Assert.Contains("Time_text: \"00'00\"", look);
			Assert.Contains("Dia_text: \"25\"", look);				// first clear 10, 3 stars 6, win 1, time 8
			Assert.Contains("Share_Text: \"Share\"", look);
			Assert.Equal("Star_3", s.Find("Stars").GetComponent<Animator>().currentState);
			Assert.Equal("Building_Destroy", s.Find("Dog_House").GetComponent<Animator>().currentState);
			Assert.Contains("log: End_Recording", s.Output);
			Assert.Contains("log: Everyplay plays the last recording", s.Run("click ShareRecording"));
			s.Run("click Camera", "wait 1");
			Assert.Equal("Shop", s.Scene);
			s.Restart();
			// After a restart the result is still saved: 300 + 25 diamonds, three stars on stage
			// 2's entry, stage 3 as the next stage, and 30 points.
			Assert.Equal(325, Data.Diamond);
			Assert.Equal(3, Data.m_iStarCount[1].Get());
			Assert.Equal(3, Data.m_iStage.Get());
			Assert.Equal(30, Data.MinigamePoint);
		}
	}

	// GameScene.CalcResult: first clear or not, stars by play time (5 and 10 minutes), stage band, defeat.
	[Theory]
	[InlineData(2, 3, 100f, "gui 승리", 15, 3, 3, 15)]		// replayed: no first-clear 10
	[InlineData(2, 0, 650f, "gui 승리", 16, 1, 1, 10)]		// 10 + 1 star 2 + 1 + time 3
	[InlineData(2, 3, 650f, "gui 승리", 6, 3, 1, 5)]		// fewer stars than before: the 3 stay
	[InlineData(12, 0, 400f, "gui 승리", 27, 2, 2, 20)]	// 15 + 4 + 3 + 5
	[InlineData(12, 0, 700f, "gui 패배", 5, 0, 0, 0)]		// (8 - 2 + 3) / 2, rounded up
	public void Job29_ResultDiamondsAndStars(int stage, int prevStars, float playTime, string result, int dia, int stars, int shown, int points)
	{
		using (Session s = Open(stage, d => d.m_iStarCount[stage - 1].Set(prevStars)))
		{
			s.Run(Go);
			// Make.Set writes m_fPlayTime right after the start, so the result is worked out from
			// the given play time rather than the few seconds actually played.
			Make.Set(GameScene._t, "m_fPlayTime", playTime);
			s.Run(result, "wait 6.3");
			Assert.Equal(300 + dia, Data.Diamond);
			Assert.Equal(dia.ToString(), Text(s, "Dia_text"));
			Assert.Equal(stars, Data.m_iStarCount[stage - 1].Get());
			// The Stars animator is checked only when a star state is expected. shown can be lower
			// than stars when an earlier, better result is kept.
			if (shown > 0) Assert.Equal("Star_" + shown, s.Find("Stars").GetComponent<Animator>().currentState);
			Assert.Equal(points, Data.MinigamePoint);
		}
	}

	// The ad button comes on one roll in ten after a win (one in four after a loss); the ad stand-in plays it to the end.
	[Theory]
	[InlineData("gui 승리", 14, 300)]
	[InlineData("gui 패배", 1, 100)]
	[InlineData("gui 승리", 0, 0)]
	public void Job29_AdButton_WatchingGivesDiamonds(string result, int seed, int reward)
	{
		using (Session s = Open(2))
		{
			s.Run(Go);
			// Reseeding just before the result fixes the roll behind the ad button. The three
			// seeds give an ad after a win, an ad after a loss, and no ad.
			Host.Seed(seed);
			s.Run(result, "wait 6.5");
			Assert.Equal(reward > 0, s.IsActive("PlayAd"));
			if (reward == 0) return;
			Assert.Equal("Watch an ad and get " + reward + " diamonds!", Text(s, "PlayAd_Text"));
			int iDia = Data.Diamond;
			s.Run("click PlayAd");
			Assert.Equal(iDia + reward, Data.Diamond);
			Assert.False(s.IsActive("PlayAd"));
		}
	}

	[Fact]
	public void Job29_FirstThreeStarBossClear_FreePopupShareRewards_OnceOnly_Stage100ToEnding()
	{
		using (Session s = Open(10))
		{
			// Boss stage 10 needs 4.1 s after ReadyGoCheck, 2 s more than an ordinary stage,
			// because the boss show comes before the ready-go.
			s.Run("wait 1", "click ReadyGoCheck", "wait 4.1", "gui 승리", "wait 6.5");
			Assert.Equal("You beat the boss with 3 stars! Share it and get free diamonds.", Text(s, "Free_Body"));
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(s.DataPath, "screenshot.png")));
			// While the free popup shows, the camera's collider is off.
			Assert.False(s.Get<BoxCollider2D>("Camera").enabled);
			int iDia = Data.Diamond;
			Assert.Contains("log: share 1x1 image to facebook.katana", s.Run("click ShareFacebook"));
			// Sharing to Facebook adds 1000 diamonds, closes the popup, and clears the flag that
			// IsFirstBossClearThreeStar(1) reads, so the reward comes only once.
			Assert.Equal(iDia + 1000, Data.Diamond);
			Assert.False(s.IsActive("Free_Popup"));
			Assert.False(Data.IsFirstBossClearThreeStar(1));
		}
		// With that flag already set for stage 10 before stage 100, no popup shows, and closing
		// the board goes to Ending instead of Shop.
		using (Session s = Open(100, d => d.SetFirstBossClearThreeStar(10)))
		{
			s.Run("wait 1", "click ReadyGoCheck", "wait 4.1", "gui 승리", "wait 6.5");
			Assert.False(s.IsActive("Free_Popup"));
			s.Run("click Camera", "wait 1");
			Assert.Equal("Ending", s.Scene);
		}
	}

	[Fact]
	public void Job30_BossStage_NoEnemyHouse_BossIconsHp_GoldInfinite_HeroesFree_BossBeaten()
	{
		using (Session s = Open(10, d => { Own(d, 33010); d.AddHeroSelect(33010); }))
		{
			string look = s.Run("wait 0.1", "look");
			// A boss stage has no dog house and exactly one active boss icon.
			Assert.DoesNotContain("Dog_House", look);
			Assert.Single(Host.SceneObjects(), go => go.activeInHierarchy && go.name == "Boss_Icon(Clone)");
			Assert.Equal(3000, Data.m_iEnemy_Build_MaxHp);			// boss_01 of wave 151
			Assert.Contains("Gold_Infinity: sprite gold_infinity", look);
			Assert.DoesNotContain("Gold_Number", look);
			Assert.Contains("HeroVSBoss: sprite hero_vs_boss", look);
			look = s.Run("wait 1", "click ReadyGoCheck", "wait 2", "look");
			Assert.Equal("HeroVSBoss", GameScene._t.GetUIHeroVSBoss().GetComponent<Animator>().currentState);
			Assert.False(Data.m_bPlayGame);						// ready-go two seconds after the boss show
			look = s.Run("wait 2.1", "look");
			Assert.Contains("Manager: playing bgm_boss", look);
			Assert.DoesNotContain("HeroVSBoss", look);						// its clip ended
			Assert.DoesNotContain("worker: sprite worker", look);
			s.Run("click Hero_Slot_1", "click Hero_Slot_2");			// both at once, for nothing
			// Buying both heroes leaves Gold at 9999 and puts two units on the field.
			Assert.Equal(9999, Data.Gold);
			Assert.Equal(2, GameScene._t.m_Character_User.Get_Children().Length);

			StringBuilder seen = new StringBuilder();
			// Each round of 3 s buys both cats; every fifth round also taps both hero slots.
			for (int i = 0; i < 40 && !s.IsActive("Result_Victory"); i++)
				seen.Append(s.Run("wait 3", "click Unit_cat_01", "click Unit_cat_02", i % 5 == 4 ? "click Hero_Slot_1" : "wait 0",
					i % 5 == 4 ? "click Hero_Slot_2" : "wait 0", "look"));		// the second skill's tap goes to the cut-in's lock
			Assert.Contains("boss_01: sprite boss_01", seen.ToString());
			Assert.Contains("Warning: sprite warning", seen.ToString());
			Assert.Contains("Guage_enemy: sprite guage_enemy fill 0.5", seen.ToString());	// the boss's HP
			Assert.True(s.IsActive("Result_Victory"));
			Assert.Equal(1f, Time.timeScale);
			Assert.False(s.IsActive("Boss_Icon(Clone)"));
			// Beating the boss logs the clear of stage 10.
			Assert.Contains("log: DEV clear stage(10)", s.Output);
		}
	}

	[Fact]
	public void Job30_BossStageWithoutAHero_WarnsAndKeepsTheSelectWindow()
	{
		using (Session s = Open(10, d => Own(d, 33010, 33020, 33040)))
		{
			// Deselecting hero 03 leaves no hero selected. Closing the window then shows warning
			// 35080 and keeps the hero list open; picking hero 04 lets the battle start.
			s.Run("wait 1", "click ReadyGoCheck", "click Select_hero_03", "click CloseSelect", "wait 0.5");
			Assert.Equal("A boss stage needs a hero. Select a hero!", Text(s, "Warning_Text"));	// [35080]
			Assert.True(s.IsActive("Hero_Select"));
			s.Run("click Select_hero_04", "click CloseSelect", "wait 4.1");
			Assert.True(Data.m_bPlayGame);
			Assert.Equal("bt_char_04", s.Get<UISprite>("Hero_Slot_1").spriteName);
		}
	}

	[Fact]
	public void Job31_Tutorial_StepsUnlockWorkerUnitsHeroAndSkill_WinSavesItAndGivesHero33020()
	{
		// Tutorial stage 1 with the flag left at 0: the worker and hero buttons are locked and the
		// house collider is off.
		using (Session s = Open(1, null, false))
		{
			string look = Begin(s, "look");
			Assert.Contains("Tutorial_Text: \"The dogs are after our house! Tap here to begin.\"", look);
			Assert.Contains("Unit_worker_Lock: sprite lock", look);
			Assert.Contains("Hero_Slot_1_Lock: sprite lock", look);
			Assert.False(s.Get<BoxCollider2D>("Cat_House").enabled);
			// A tap on the locked worker button and 20 s bring no new worker and no dogs; the
			// worker count stays at 1.
			s.Run("click Unit_worker", "wait 20");
			Assert.False(s.IsActive("dog_01"));						// no waves yet
			Assert.Equal(0, GameScene._t.m_Character_User.m_iWorkerCount - 1);

			s.Run("click Tutorial", "wait 0.5");
			Assert.Equal("Workers fish for gold. Make three workers.", Text(s, "Tutorial_Text"));
			Assert.False(s.IsActive("Unit_worker_Lock"));
			// Three worker taps finish this step. The next text asks for a cat and unlocks cats 01
			// and 02, but not 03.
			s.Run("click Unit_worker", "wait 1.1", "click Unit_worker", "wait 1.1", "click Unit_cat_01", "click Unit_worker", "wait 0.5");
			Assert.Equal("Gold buys soldiers. Make a cat soldier!", Text(s, "Tutorial_Text"));
			Assert.False(s.IsActive("Unit_cat_01_Lock") || s.IsActive("Unit_cat_02_Lock"));
			Assert.True(s.IsActive("Unit_cat_03_Lock"));
			s.Run("click Unit_cat_01", "wait 0.5");
			Assert.Equal("Here come the dogs! Your cats will fight them.", Text(s, "Tutorial_Text"));
			Assert.Equal(GameScene.m_fLimitCameraPos, s.Find("Camera").transform.localPosition.x);
			s.Run("wait 1");
			Assert.True(s.IsActive("dog_01"));
			s.Run("wait 5");
			Assert.False(s.IsActive("Tutorial"));
			// Waits in 2 s steps, for up to a minute, until the tutorial window comes back after a
			// cat falls.
			for (int i = 0; i < 30 && !s.IsActive("Tutorial"); i++) s.Run("wait 2");	// until a cat falls
			s.Run("wait 0.3");										// the text comes as the window grows back
			Assert.Equal("A cat has fallen. Summon a hero to help!", Text(s, "Tutorial_Text"));
			Assert.False(s.IsActive("Hero_Slot_1_Lock"));
			s.Run("wait 10", "click Hero_Slot_1", "wait 0.5");
			Assert.True(s.IsActive("Hero_Slot_1_Lock"));				// locked until the hero is hurt
			for (int i = 0; i < 30 && !s.IsActive("Tutorial"); i++) s.Run("wait 1");
			s.Run("wait 0.3");
			Assert.Equal("Your hero is under attack. Tap the hero button to use a skill!", Text(s, "Tutorial_Text"));
			// The skill tap comes after its 2 s cool time.
			s.Run("wait 2", "click Hero_Slot_1", "wait 1.5");
			Assert.False(s.IsActive("Tutorial"));
			s.Run("wait 8");										// the piercing skill ends
			Assert.Equal("Well done! Destroy the dog house to win. Tap to close.", Text(s, "Tutorial_Text"));
			s.Run("click Tutorial");
			Assert.False(s.IsActive("Tutorial"));

			for (int i = 0; i < 60 && !s.IsActive("Result_Victory"); i++)
				s.Run("wait 3", "click Unit_cat_01", "click Unit_cat_02", "click Hero_Slot_1");
			Assert.True(s.IsActive("Result_Victory"));
			// Winning saves the tutorial flag as 1, makes 33020 playable, and adds it to the
			// selection after 33030.
			Assert.Equal(1, Data.m_bTutoial.Get());
			Assert.True(Data.GetCharData(33020).bPlayable);
			Assert.Equal(new[] { 33030, 33020 }, Data.m_pHeroSelect);
		}
	}

	[Fact]
	public void Tutorial_GiveUpGoesBackToMain()
	{
		using (Session s = Open(1, null, false))
		{
			// Giving up during the tutorial returns to Main rather than Shop, and the flag stays
			// at 0.
			Begin(s, "click OpenOption", "click MoveToShop", "wait 1");
			Assert.Equal("Main", s.Scene);
			Assert.Equal(0, Data.m_bTutoial.Get());
		}
	}

	[Fact]
	public void Job32_Minimap_UnitsAppear_ViewFollowsTheCamera_PressAndDragMovesIt()
	{
		using (Session s = Open(2))
		{
			string look = Begin(s, "look");
			Assert.Contains("icon_worker(Clone): sprite icon_worker", look);
			Assert.Contains("icon_dog_house(Clone): sprite icon_dog_house", look);
			Transform icon = s.Find("icon_worker(Clone)").transform;
			Assert.Equal("Mini_Map", icon.parent.name);
			float x = icon.localPosition.x;
			// The worker icon's x is 180 × the x of the worker's parent × 100 / 3072.
			Assert.Equal(180f * s.Find("worker").transform.parent.localPosition.x * 100f / 3072f, x, 1);
			s.Run("wait 1");
			Assert.True(icon.localPosition.x < x);					// it walks to the water
			Assert.Contains("icon_cat(Clone): sprite icon_cat", s.Run("click Unit_cat_01", "wait 0.1", "look"));

			Transform cam = s.Find("Camera").transform, view = s.Find("Minimap_View").transform;
			s.Run("press Mini_Map", "drag 450", "wait 0.1");
			Assert.Equal(768f, cam.localPosition.x, 1);				// 50 px of the map's 200 over 3072
			Assert.Equal(50f, view.localPosition.x, 1);
			// The background Layer2 moves a quarter as far as the camera: 768 / 4 = 192.
			Assert.Equal(192f, s.Find("Layer2").transform.localPosition.x, 1);
			s.Run("drag 900", "wait 0.1");
			// A drag to 900 leaves the camera at 1136.
			Assert.Equal(1136f, cam.localPosition.x, 1);
			s.Run("release Mini_Map", "drag 400", "wait 0.1");
			// After the release, further drags no longer move the camera.
			Assert.Equal(1136f, cam.localPosition.x, 1);

			s.Run("click Hero_Slot_1", "wait 2.1", "click Hero_Slot_1", "wait 0.1");	// the skill brings the camera to the hero
			Assert.True(cam.localPosition.x < -1000f);
			// The view box keeps following the camera at 200 / 3072 of its x.
			Assert.Equal(200f * cam.localPosition.x / 3072f, view.localPosition.x, 1);
		}
	}

	[Fact]
	public void Job33_TestPanel_FrameTimeSpeedsWinLossAndGold()
	{
		using (Session s = Open(2))
		{
			string look = Begin(s, "look");
			// The panel shows a frame time of 33.x ms at 30 fps, followed by its buttons.
			Assert.Contains("gui: 33.", look);
			Assert.Contains("ms (30 fps) [X1] [X4] [X8] [승리] [패배] [골드업]", look);
			s.Run("gui X4");
			Assert.Equal(4f, Time.timeScale);
			s.Run("gui X8");
			Assert.Equal(8f, Time.timeScale);
			s.Run("gui X1", "gui 골드업");
			Assert.Equal(1f, Time.timeScale);
			// 140 + 500 = 640, enough for cat_02, whose button is no longer gray.
			Assert.Equal("640", Text(s, "Gold_Number"));
			Assert.DoesNotContain("gray", s.Shows("Unit_cat_02"));
			Assert.DoesNotContain("gui:", s.Run("click OpenOption", "wait 0.1", "look"));	// not while paused
			// The loss button brings up the defeat board within 4.1 s.
			s.Run("click CloseOption", "gui 패배", "wait 4.1");
			Assert.True(s.IsActive("Result_Defeat"));
		}
	}

	[Fact]
	public void Job36_HitSparkPlaysItsFramesFadesAndReleases_LayoutFitsTheScreen()
	{
		// The screen size is set in setup, before the scene loads.
		using (Session s = Open(2, d => { Host.ScreenWidth = 800; Host.ScreenHeight = 600; }))
		{
			s.Run("wait 1");
			GameScene._t.m_Field_Effect.Add_Hit_Effect(2, Vector3.zero);	// as a blow lands
			SpriteRenderer spark = s.Get<SpriteRenderer>("hit_2(Clone)");
			// The spark starts on frame 0 and shows frames 1 and 2 at 0.1 s steps. It fades over
			// the next 0.1 s and is inactive by 0.6 s.
			Assert.Equal("hit_2_0", spark.sprite.name);
			s.Run("wait 0.1");
			Assert.Equal("hit_2_1", spark.sprite.name);
			s.Run("wait 0.1");
			Assert.Equal("hit_2_2", spark.sprite.name);
			s.Run("wait 0.1");
			Assert.InRange(spark.color.a, 0.01f, 0.9f);
			s.Run("wait 0.3");
			Assert.False(spark.gameObject.activeInHierarchy);			// back in the pool
			Assert.Equal(new Vector3(1f, 1.25f, 1f), s.Find("UI Root").transform.localScale);	// 800x600: taller than 800x480
			// 0.8 equals 480 / 600, and the 1.25 in UI Root's y scale equals 600 / 480.
			Assert.Equal(new Vector3(0.8f, 0.8f, 1f), s.Find("Field").transform.localScale);
		}
	}
}
