// Scene MiniGame (jobs 34, 35 and UI_Option of 36): play, catches, options, result, item box, bet roulette.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises the MiniGame scene end to end through a scripted Session: each fact opens the scene
/// with Open, drives it with commands such as wait, drag, press, click, key and look, then checks
/// labels, active objects, Time.timeScale and the Data_Manager values the game writes back.
/// </summary>
public class MinigameTests
{
	// The bonus game as SelectStage opens it (the Manager exists); the seed makes the drops the same each run.
	static Session Open()
	{
		Session s = Session.Start();
		Manager.Get();
		Host.LoadScene("MiniGame");
		// The seed is set after the load and before the first wait, so the drop sequence starts
		// from it; the item-box tests reseed later to fix the box roll.
		Host.Seed(1234);
		return s;
	}

	// A drop object put right on the worker: it is caught in the next frame.
	static void Drop(Session s, string kind)
	{
		// kind is the prefab name under the Minigame folder; the tests pass Fish, Squid, Mermaid,
		// StarFish, ItemBox and Bomb.
		GameObject go = Pool_Manager.CreateObject("PreFab/Minigame/" + kind);
		go.transform.parent = s.Find("Drop_Item").transform;
		// Scale is reset after reparenting, and the worker's local position is copied so the drop
		// starts right on the worker.
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = s.Find("Worker").transform.localPosition;
		// Zero velocity keeps the drop from falling away before the catch is checked.
		go.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
		// A 0.1 s wait lets the catch be processed before the caller reads the score.
		s.Run("wait 0.1");
	}

	static string Text(Session s, string name) { return s.Get<UILabel>(name).text; }
	/// <summary>
	/// Read through the Manager on each use, so asserts see values the game wrote during the
	/// session.
	/// </summary>
	static Data_Manager Data { get { return Manager.Get_Data_Manager(); } }

	[Fact]
	public void Job34_StartAnimationThenPlay_DraggingMovesTheWorkerToCatch()
	{
		using (Session s = Open())
		{
			// At 2.8 s the countdown sprite still shows, the clock has not started and the option
			// button is hidden.
			Assert.Contains("Start_Anim: sprite mini_ready_go", s.Run("wait 2.8", "look"));
			Assert.False(s.IsActive("Open_Option"));
			Assert.Equal("00'00''00", Text(s, "Time"));

			// After 4.2 s in all the start animation is gone and play has run a little over a
			// second, so the clock reads 00'01''.
			string look = s.Run("wait 0.4", "wait 1", "look");
			Assert.DoesNotContain("Start_Anim", look);
			Assert.Contains("Open_Option: sprite bt_Open_Option, button", look);
			Assert.Contains("Manager: playing bgm_minigame", look);
			Assert.StartsWith("00'01''", Text(s, "Time"));
			Assert.Contains("Fish(Clone): sprite mini_fish", look);

			Transform worker = s.Find("Worker").transform;
			// The worker's x follows the drag: drag 100 puts it at -300, while drag 900 would pass
			// the edge, so it stops at 380.
			s.Run("press Observe_Touch", "drag 100", "wait 0.1");
			Assert.Equal(-300f, worker.localPosition.x, 3);
			s.Run("drag 900", "wait 0.1");
			Assert.Equal(380f, worker.localPosition.x, 3);     // held inside the panel's 800 pixels
			// After the rightward drag the worker is mirrored, with localScale.x at -1.
			Assert.Equal(-1f, worker.localScale.x);

			// Chase the lowest fish still above the worker until one is caught.
			for (int i = 0; i < 50 && Text(s, "Score") == "0"; i++)
			{
				// Only active clones above y -130 count, and the lowest is chosen because it
				// reaches the worker first.
				GameObject fish = Host.SceneObjects().Where(go => go.activeInHierarchy && go.name == "Fish(Clone)" && go.transform.localPosition.y > -130f)
					.OrderBy(go => go.transform.localPosition.y).FirstOrDefault();
				// The target adds the gap between fish and worker to the current mouse x, moving
				// the worker under the fish; the loop gives up after 50 tries of 0.1 s.
				if (fish != null) s.Run("drag " + (fish.transform.localPosition.x - worker.localPosition.x + Input.mousePosition.x));
				s.Run("wait 0.1");
			}
			Assert.NotEqual("0", Text(s, "Score"));
			s.Run("release Observe_Touch");
			Assert.Contains("Effect_Drop_Destroy(Clone): sprite mini_splash", s.Run("wait 1", "look"));   // the floor took what was missed
		}
	}

	[Fact]
	public void Catches_ScoreByKind_StarFishNeverBelowZero_BombEndsTheGame()
	{
		using (Session s = Open())
		{
			// 3.1 s clears the start animation, so catches count from here.
			s.Run("wait 3.1");
			Animator anim = s.Get<Animator>("Worker");
			// A StarFish is worth -1: the score stays clamped at 0 while the floating text still
			// shows -1 in red, and the worker plays hit.
			Drop(s, "StarFish");
			Assert.Equal("0", Text(s, "Score"));
			Assert.Equal("hit", anim.currentState);
			Assert.Contains("Score_Text: \"-1\", red", s.Run("look"));
			Drop(s, "Fish");
			Assert.Equal("1", Text(s, "Score"));
			Drop(s, "Squid");
			// Scores add by kind: Fish 1 (0 to 1), Squid 2 (1 to 3), Mermaid 5 (3 to 8), then a
			// second StarFish takes 8 to 7.
			Assert.Equal("3", Text(s, "Score"));
			Drop(s, "Mermaid");
			Assert.Equal("8", Text(s, "Score"));
			Drop(s, "StarFish");
			Assert.Equal("7", Text(s, "Score"));
			Drop(s, "ItemBox");
			Assert.Equal("7", Text(s, "Score"));
			Assert.Contains("Score_Text: \"GET ITEM!\", yellow", s.Run("look"));

			// The bomb ends the game: the explosion state plays, the music stops and both the
			// option button and the touch area are hidden.
			Drop(s, "Bomb");
			Assert.Equal("explosion", anim.currentState);
			string look = s.Run("look");
			Assert.Contains("Score_Text: \"BOOM!\", red", look);
			Assert.Contains("Effect_Explosion(Clone)", look);
			Assert.DoesNotContain("playing bgm_minigame", look);
			Assert.False(s.IsActive("Open_Option"));
			Assert.False(s.IsActive("Observe_Touch"));
			string time = Text(s, "Time");
			Drop(s, "Mermaid");                                  // after the end nothing scores
			s.Run("wait 1");
			Assert.Equal("7", Text(s, "Score"));
			// The clock stays at the value read when the bomb hit.
			Assert.Equal(time, Text(s, "Time"));
			Assert.DoesNotContain("Fish(Clone)", s.Run("wait 5", "look"));    // no more drops
		}
	}

	[Fact]
	public void Options_PauseToggleSoundContinue_EscapeAndFocus_GiveUpGoesToShop()
	{
		using (Session s = Open())
		{
			// The option button is clicked at 3.5 s, after play has begun; the pause sets
			// timeScale to 0, so the clock does not move across the next wait.
			s.Run("wait 3.5", "click Open_Option");
			Assert.Equal(0f, Time.timeScale);
			string time = Text(s, "Time");
			string look = s.Run("wait 1", "look");
			Assert.Equal(time, Text(s, "Time"));
			Assert.Contains("Option_Title: \"Pause\"", look);
			Assert.Contains("BGM_ON: sprite bt_BGM_ON, button", look);
			Assert.Contains("SFX_ON: sprite bt_SFX_ON, button", look);

			// Each toggle swaps its button from ON to OFF and stores the new state in
			// Data_Manager's m_bBGM and m_bSFX.
			look = s.Run("click BGM_ON", "click SFX_ON", "look");
			Assert.DoesNotContain("playing bgm_minigame", look);
			Assert.Contains("BGM_OFF: sprite", look);
			Assert.Contains("SFX_OFF: sprite", look);
			Assert.False(Data.m_bBGM.Get_Bool());
			Assert.False(Data.m_bSFX.Get_Bool());
			// Clicking the OFF buttons turns both back on and restarts the music.
			look = s.Run("click BGM_OFF", "click SFX_OFF", "look");
			Assert.Contains("Manager: playing bgm_minigame", look);
			Assert.Contains("BGM_ON: sprite", look);
			Assert.True(Data.m_bSFX.Get_Bool());

			// Continue restores timeScale 1 and hides the panel, and the clock moves again.
			s.Run("click Continue", "wait 0.5");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(s.IsActive("Option"));
			Assert.NotEqual(time, Text(s, "Time"));

			// Escape opens the option panel and a second Escape shuts it; the focus command opens
			// it and pauses the game as well.
			s.Run("key Escape");
			Assert.True(s.IsActive("Option"));
			s.Run("key Escape");
			Assert.False(s.IsActive("Option"));
			Assert.Equal(1f, Time.timeScale);
			s.Run("focus");
			Assert.True(s.IsActive("Option"));
			Assert.Equal(0f, Time.timeScale);

			// Give_Up restores timeScale 1 before the scene changes to Shop.
			s.Run("click Give_Up", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("Shop", s.Scene);
		}
	}

	[Fact]
	public void Job35_Result_TimeAndScoreReward_BetStopMultipliesByBonusTable_CloseAddsDiamondsToShop()
	{
		using (Session s = Open())
		{
			s.Run("wait 3.1");
			for (int i = 0; i < 4; i++) Drop(s, "Mermaid");
			s.Run("wait 6");
			// The score is read from the label rather than assumed to be 20, since drops during
			// the 6 s wait may add to it.
			int score = int.Parse(Text(s, "Score"));
			Drop(s, "Bomb");
			string look = s.Run("wait 2.1", "look");
			// About 6 s of play gives a time reward of 1; the score reward is score / 10 with
			// integer division, e.g. 20 gives 2, and the total is 1 + 2 = 3.
			Assert.Contains("Play_Time: \"00'06''", look);
			Assert.Contains("Time_Reward: \"1\"", look);
			Assert.Contains("Mermaid_Count: \"4\"", look);
			Assert.Contains("Score_Reward: \"" + score / 10 + "\"", look);
			Assert.Contains("ItemBox_None: sprite", look);
			Assert.Contains("Total_Reward: \"" + (1 + score / 10) + "\"", look);
			Assert.Contains("Share: sprite bt_share, button", look);
			int total = 1 + score / 10, diamonds = Data.Diamond;

			// Bet swaps Bet and Close for Stop and shows three roulette labels.
			look = s.Run("click Bet", "wait 1", "look");
			Assert.Contains("Stop: sprite bt_Stop, button", look);
			Assert.DoesNotContain("Close:", look);
			Assert.DoesNotContain("Bet:", look);
			Assert.Equal(3, Host.SceneObjects().Count(go => go.activeInHierarchy && go.name == "Bet_Label(Clone)"));

			// Stop applies the row at BonusGameIndex 1 and moves the index on to 2; Close stays
			// hidden until the roulette animation ends.
			s.Run("click Stop");
			Assert.Equal(2, Data.BonusGameIndex);               // BONUS row 1: x2
			Assert.False(s.IsActive("Close"));
			look = s.Run("wait 10", "look");
			Assert.Contains("Close: sprite bt_Close, button", look);
			Assert.Contains("Firework_3: sprite mini_firework", look);
			Assert.Contains("sound: mini_2", s.Output);

			s.Run("click Close", "wait 1");
			Assert.Equal("Shop", s.Scene);
			// Close adds the multiplied total, e.g. a total of 3 at x2 adds 6 diamonds.
			Assert.Equal(diamonds + total * 2, Data.Diamond);
		}
	}

	[Fact]
	public void Bet_HiddenWithNoReward_StopAtIndex500WrapsAndZeroesTheReward_ShareDisablesItsButton()
	{
		using (Session s = Open())
		{
			s.Run("wait 3.1");
			// A bomb straight away leaves the total at 0, so Bet is never offered and Close shows
			// directly.
			Drop(s, "Bomb");
			string look = s.Run("wait 2.2", "look");
			Assert.Contains("Total_Reward: \"0\"", look);
			Assert.DoesNotContain("Bet:", look);
			Assert.Contains("Close: sprite", look);
			// Share logs Share_Recoding and leaves its button gray and off.
			look = s.Run("click Share", "look");
			Assert.Contains("log: Share_Recoding", look);
			Assert.Contains("Share: sprite bt_share, gray, button (off)", look);
		}
		// A second session in the same fact; the Data_Manager value set next carries into it.
		using (Session s = Open())
		{
			Data.BonusGameIndex = 500;                           // BONUS row 500: x0
			s.Run("wait 3.1");
			Drop(s, "Mermaid");
			Drop(s, "Mermaid");
			Drop(s, "Bomb");
			int diamonds = Data.Diamond;
			// Stop at index 500 applies x0 and wraps the index to 1: the sound is mini_0, no
			// firework shows and the diamond count does not change.
			s.Run("wait 2.2", "click Bet", "wait 0.5", "click Stop");
			Assert.Equal(1, Data.BonusGameIndex);
			string look = s.Run("wait 10", "look");
			Assert.Contains("sound: mini_0", s.Output);
			Assert.DoesNotContain("Firework_1", look);
			s.Run("click Close", "wait 1");
			Assert.Equal(diamonds, Data.Diamond);
		}
	}

	[Fact]
	public void ItemBox_GivesDiamondBonusOrAnItem_ResultBoardByAnimationOrTap()
	{
		using (Session s = Open())
		{
			s.Run("wait 3.1");
			Drop(s, "ItemBox");
			Drop(s, "Bomb");
			Host.Seed(1);                                         // the box roll: 1..25 -> 25 diamonds
			string look = s.Run("wait 2.1", "look");
			Assert.Contains("ItemGain: sprite dia25", look);
			// The board and Share stay hidden while the box animation plays.
			Assert.False(s.IsActive("Result_Board"));
			Assert.False(s.IsActive("Share"));
			look = s.Run("wait 2.1", "look");                    // the box animation ends: the board
			Assert.Contains("ItemBox_Got: sprite", look);
			Assert.Contains("ItemBox_Reward: \"25\"", look);
			Assert.Contains("ItemBox_Bonus: \"25\"", look);
			Assert.Contains("Total_Reward: \"25\"", look);
			Assert.Contains("Bet: sprite", look);
		}
		using (Session s = Open())
		{
			// The item's count is read before play so the +1 from the box can be checked.
			int count = Data.GetCharData(61050).iCount;
			s.Run("wait 3.1");
			Drop(s, "ItemBox");
			Drop(s, "Bomb");
			Host.Seed(2);                                         // 71..85 -> item 61050
			string look = s.Run("wait 2.1", "look");
			Assert.Contains("ItemGain: sprite item_05", look);
			Assert.Equal(count + 1, Data.GetCharData(61050).iCount);
			// Show_Result opens the board without waiting for the animation; an item prize adds no
			// diamonds, so reward and total are 0 and Bet is not offered.
			look = s.Run("click Show_Result", "wait 0.1", "look");
			Assert.True(s.IsActive("Result_Board"));
			Assert.Contains("ItemBox_Reward: \"0\"", look);
			Assert.Contains("Total_Reward: \"0\"", look);
			Assert.DoesNotContain("Bet:", look);
		}
	}
}
