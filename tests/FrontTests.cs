// Jobs 1-13 and the scene parts of 36 (Loading, Main, Opening, Credit, Ending), run through the player.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through a Session from its first start into Main and the front scenes (Loading,
/// Opening, Credit, Ending), using clicks, key presses, typed text and waits, and checks what
/// shows, what sounds and music play and what is saved. Most cases begin with AtMain, which waits
/// out Main's arrival fade. Played counts lines in the session's sound log, Bgm reads the Manager's
/// AudioSource, and Blinks samples an alpha over about a second. Each Session lives in a using
/// block, and several cases restart it to check that options and progress are still there
/// afterwards. Language cases either pass a SystemLanguage to Session.Start or set the Manager's
/// m_SystemLanguage directly.
/// </summary>
public class FrontTests
{
	// Main, its arrival fade over, so that a tap may change the scene.
	static Session AtMain(SystemLanguage language = SystemLanguage.English)
	{
		Session s = Session.Start(language).WaitFor("Main");
		// The cases rely on this one second: a tap that changes the scene, made earlier, would
		// land while the fade is still running.
		s.Run("wait 1");
		return s;
	}

	/// <summary>
	/// Reads the music from the Manager object's AudioSource. It answers the clip's name while the
	/// clip plays and "silence" otherwise, so muted music compares equal to "silence" and a stopped
	/// clip's name is never read.
	/// </summary>
	static string Bgm() { AudioSource a = Manager.Get().GetComponent<AudioSource>(); return a.isPlaying ? a.clip.name : "silence"; }

	/// <summary>
	/// Counts whole output lines equal to "sound: " plus the clip name, so each play is one line.
	/// Comparing the count before and after an action shows whether that action played the sound.
	/// </summary>
	static int Played(Session s, string szClip) { return s.Output.Split('\n').Count(line => line == "sound: " + szClip); }

	// Samples an alpha every frame for a second: it goes down to nothing and back up.
	static void Blinks(Session s, System.Func<float> alpha)
	{
		List<float> pSeen = new List<float>();
		// Thirty steps of 0.0334 s cover about 1.002 s, and the alpha is read after each step.
		for (int i = 0; i < 30; i++) { s.Run("wait 0.0334"); pSeen.Add(alpha()); }
		// The first sample at or below 0.05 marks the bottom of the blink. If there is none, the
		// failure message lists every sample seen.
		int iLow = pSeen.FindIndex(a => a <= 0.05f);
		Assert.True(iLow >= 0, string.Join(" ", pSeen));
		// Only samples from that low point onward count, so a high alpha before the dip does not
		// pass: the value must climb back to 0.95 or more after it.
		Assert.Contains(pSeen.Skip(iLow), a => a >= 0.95f);
	}

	[Fact]
	public void Job01_StartShowsLogoThenMainWithMusic()
	{
		using (Session s = Session.Start())
		{
			// With no wait yet, the logo shows. 2.2 s later the scene is Loading and the logo
			// sound has played exactly once. 0.8 s after that, Main plays bgm_main.
			Assert.Contains("Logo: sprite logo", s.Run("look"));
			s.Run("wait 2.2");
			Assert.Equal("Loading", s.Scene);
			Assert.Equal(1, Played(s, "effect_logo"));
			s.Run("wait 0.8");
			Assert.Equal("Main", s.Scene);
			Assert.Equal("bgm_main", Bgm());
			Assert.Contains("Manager: playing bgm_main", s.Run("look"));
		}
	}

	[Fact]
	public void Job02_SavedOptionSurvivesRestart_BrokenPairReadsDefault()
	{
		using (Session s = AtMain())
		{
			// The option buttons show the current state, so clicking BGM_ON turns the music off.
			// That choice must still hold after the restart.
			s.Run("click Open_Option", "click BGM_ON");
			s.Restart().WaitFor("Main");
			Assert.Equal("silence", Bgm());
			s.Run("click Open_Option");
			Assert.True(s.IsActive("BGM_OFF"));
			Assert.False(s.IsActive("BGM_ON"));

			// Only the stored BGM_1 value is changed, by one. The next start must then read music
			// as on (bgm_main plays and m_bBGM is true), although it was saved off.
			PlayerPrefs.SetInt("BGM_1", PlayerPrefs.GetInt("BGM_1") + 1);
			s.Restart().WaitFor("Main");
			Assert.Equal("bgm_main", Bgm());
			Assert.True(Manager.Get_Data_Manager().m_bBGM.Get_Bool());
		}
	}

	[Fact]
	public void Job03_TextsInTheMachinesLanguage()
	{
		using (Session s = AtMain(SystemLanguage.Japanese))
		{
			s.Run("click Open_Option");
			// Shows returns the label text in quotes. The Japanese title comes only from the
			// language passed to Session.Start.
			Assert.Equal("\"オプション\"", s.Shows("Canvas_Option_Title"));
		}
	}

	[Fact]
	public void Texts_EachLanguageItsColumn_OthersEnglish_UnknownIndexEmpty()
	{
		using (Session s = AtMain())
		{
			var pWant = new Dictionary<SystemLanguage, string>
			{
				{ SystemLanguage.Korean, "옵션" }, { SystemLanguage.Japanese, "オプション" }, { SystemLanguage.ChineseSimplified, "选项" },
				{ SystemLanguage.Chinese, "选项" }, { SystemLanguage.ChineseTraditional, "選項" }, { SystemLanguage.Spanish, "Opciones" },
				{ SystemLanguage.Russian, "Настройки" }, { SystemLanguage.French, "Options" }, { SystemLanguage.English, "Options" }
			};
			foreach (var pair in pWant)
			{
				// Setting m_SystemLanguage switches Get_String_Index at once, with no restart.
				// Text 40020 is read in each language; Chinese and ChineseSimplified must give the
				// same text, and French the same text as English.
				Manager.Get().m_SystemLanguage = pair.Key;
				Assert.Equal(pair.Value, Manager.Get_String_Index(40020));
			}
			Manager.Get().m_SystemLanguage = SystemLanguage.Russian;
			Assert.Equal("Выйти из игры?", Manager.Get_String_Index(40090));
			// An index with no text gives an empty string, not an exception.
			Assert.Equal("", Manager.Get_String_Index(12345));
		}
	}

	[Fact]
	public void Job04_WarningFadesInStaysFadesOutAndGoes()
	{
		using (Session s = AtMain())
		{
			// The popup is raised directly on MainScene._t with text 40080. Its label is then
			// found on the spawned "(Clone)" object.
			Manager.PopUpWarning(MainScene._t, 40080);
			UILabel label = s.Get<Warning_Popup>("Warning_Popup(Clone)").m_Label;
			// The worked timeline, counted from when the popup is raised: at 0.15 s the alpha is
			// part way up, by 0.65 s it is full, it is still full at 1.85 s, part way down at 2.05
			// s, and by 2.35 s the popup is inactive.
			s.Run("wait 0.15");
			Assert.InRange(label.alpha, 0.1f, 0.9f);
			s.Run("wait 0.5");
			Assert.True(label.alpha >= 1f);
			Assert.Equal("This coupon is invalid or has already been used.", label.text);
			s.Run("wait 1.2");
			Assert.True(label.alpha >= 1f);
			s.Run("wait 0.2");
			Assert.InRange(label.alpha, 0.1f, 0.9f);
			s.Run("wait 0.3");
			Assert.False(s.IsActive("Warning_Popup(Clone)"));
		}
	}

	[Fact]
	public void Job05_Options_MusicSoundPush_Saved()
	{
		using (Session s = AtMain())
		{
			// Each toggle pair is named for the state it shows: the _ON button is clicked to turn
			// a setting off, and the _OFF button to turn it back on.
			s.Run("click Open_Option", "click BGM_ON");
			Assert.Equal("silence", Bgm());
			Assert.False(Manager.Get_Data_Manager().m_bBGM.Get_Bool());
			s.Run("click BGM_OFF");
			Assert.Equal("bgm_main", Bgm());

			s.Run("click SFX_ON");
			// The count is taken after sound effects are off, so the later click on PUSH_ON must
			// add no effect_click line.
			int iClicks = Played(s, "effect_click");
			s.Run("wait 0.2", "click PUSH_ON");
			Assert.Equal(iClicks, Played(s, "effect_click"));
			Assert.False(Manager.Get_Data_Manager().m_bSFX.Get_Bool());
			// With push off, Tapjoy's user level is 1; turning push on sets it to 100. The level
			// is checked again after the restart.
			Assert.Equal(1, Tapjoy.TapjoySdk.UserLevel);
			Assert.False(Manager.Get_Data_Manager().m_bPush.Get_Bool());
			s.Run("click PUSH_OFF");
			Assert.Equal(100, Tapjoy.TapjoySdk.UserLevel);
			Assert.True(s.IsActive("SFX_OFF") && s.IsActive("PUSH_ON"));

			s.Run("click Close_Option");
			Assert.False(s.IsActive("Canvas_Option"));
			s.Restart().WaitFor("Main");
			Assert.False(Manager.Get_Data_Manager().m_bSFX.Get_Bool());
			Assert.Equal(100, Tapjoy.TapjoySdk.UserLevel);
		}
	}

	[Fact]
	public void Job06_ResetOkClearsProgress_CancelKeeps()
	{
		using (Session s = AtMain())
		{
			// Progress is set through Data_Manager before the dialog opens: stage 12, and three
			// stars on the fifth entry of m_iStarCount.
			Data_Manager d = Manager.Get_Data_Manager();
			d.m_iStage.Set(12);
			d.m_iStarCount[4].Set(3);
			s.Run("click Open_Option", "click Open_Reset");
			Assert.Contains("Reset all stage progress and stars?", s.Shows("Canvas_Reset_Text"));
			// Cancel must keep stage 12. OK must put the stage back to 1 and the stars to 0.
			s.Run("click Reset_Cancle");
			Assert.False(s.IsActive("Canvas_Reset"));
			Assert.Equal(12, d.m_iStage.Get());
			s.Run("click Open_Reset", "click Reset_Ok");
			Assert.False(s.IsActive("Canvas_Reset"));
			Assert.Equal(1, d.m_iStage.Get());
			Assert.Equal(0, d.m_iStarCount[4].Get());
		}
	}

	[Fact]
	public void Job07_HelpWalksSixPagesThenCloses()
	{
		using (Session s = AtMain())
		{
			s.Run("click Open_Help");
			for (int i = 1; i <= 6; i++)
			{
				// At each step exactly one Help page is active, the current one. The sixth
				// NextPage closes the window instead of showing a seventh page.
				Assert.Equal(new[] { i }, Enumerable.Range(1, 6).Where(p => s.IsActive("Help_" + p)));
				s.Run("click NextPage");
			}
			Assert.False(s.IsActive("Canvas_Help"));
			Assert.Equal("Main", s.Scene);
			s.Run("click Open_Help");
			// Reopening Help starts again at page 1, with its touch label showing.
			Assert.True(s.IsActive("Help_1") && s.IsActive("Help_Touch_Label"));
		}
	}

	[Fact]
	public void Job08_CouponInKorean_ServerRefuses_RefusedSerialLeavesTheCouponUnused_CloseClears()
	{
		using (Session s = AtMain(SystemLanguage.Korean))
		{
			// In Korean the coupon window opens and the typed serial is sent.
			// PritavanApi.isBonusEnabled logs the serial and answers false for every serial, so
			// the exchange fails.
			s.Run("click Open_Coupon", "type Input_text_Obj NEKO-1234", "click Click_Serial_Exchange");
			Assert.Contains("coupon server refused serial 'NEKO-1234'", s.Output);
			Assert.Equal("\"잘못되었거나 이미 사용된 쿠폰입니다.\"", s.Shows("TEXT_ERROR"));
			// 300 is the starting diamond count, and a refused serial adds none.
			Assert.Equal(300, Manager.Get_Data_Manager().Diamond);
			s.Run("click Close_Coupon");
			Assert.False(s.IsActive("Canvas_Coupon"));
			s.Run("click Open_Coupon");
			// Closing clears both the error text and the input, so a reopened window starts empty.
			Assert.False(s.IsActive("TEXT_ERROR"));
			Assert.Equal("", s.Get<UIInput>("Input_text_Obj").text);

			string szOut = s.Run("type Input_text_Obj NYAN-5678", "click Click_Serial_Exchange");
			Assert.True(s.IsActive("TEXT_ERROR"));
			Assert.Contains("coupon server refused serial 'NYAN-5678'", szOut);	// a refused serial does not use up the coupon
			// m_bCouponFlag stays false after a refusal.
			Assert.False(Manager.Get_Data_Manager().m_bCouponFlag.Get_Bool());
		}
	}

	[Fact]
	public void Coupon_ButtonOnlyInKorean()
	{
		using (Session s = AtMain())
		{
			// With English as the language, the coupon button is not active in Main.
			Assert.False(s.IsActive("Open_Coupon"));
		}
	}

	[Fact]
	public void Job09_CreditScrollsThenBackToMain()
	{
		using (Session s = AtMain())
		{
			s.Run("click Open_Option", "click Click_Credit");
			s.WaitFor("Credit");
			Assert.Equal("bgm_boss", Bgm());
			// The credits move up: the content's y must grow over one second. Ten seconds later
			// the scene has returned to Main by itself.
			float y = s.Find("CreditContent").transform.localPosition.y;
			s.Run("wait 1");
			Assert.True(s.Find("CreditContent").transform.localPosition.y > y);
			Assert.Equal("\"Thank you for playing!\"", s.Shows("Credit_Thanks"));
			s.Run("wait 10");
			Assert.Equal("Main", s.Scene);
		}
	}

	[Fact]
	public void Credit_SkipAfterASecond_AndEscape_BackToMain()
	{
		using (Session s = AtMain())
		{
			// ClickSkip stays hidden for the first 0.6 s. After another second, a click on it
			// returns to Main. Escape two seconds into a second visit does the same.
			s.Run("click Open_Option", "click Click_Credit", "wait 0.6");
			Assert.Equal("Credit", s.Scene);
			Assert.False(s.IsActive("ClickSkip"));
			s.Run("wait 1", "click ClickSkip", "wait 0.6");
			Assert.Equal("Main", s.Scene);

			s.Run("wait 1", "click Open_Option", "click Click_Credit", "wait 2", "key Escape", "wait 0.6");
			Assert.Equal("Main", s.Scene);
		}
	}

	[Fact]
	public void Job10_EscapeClosesWindowElseTogglesQuit_OkQuits()
	{
		using (Session s = AtMain())
		{
			// Escape closes whichever of Help or Option is open. With Reset open over Option,
			// Escape closes only Reset.
			foreach (string szOpen in new[] { "Open_Help", "Open_Option" })
			{
				s.Run("click " + szOpen, "key Escape");
				Assert.False(s.IsActive("Canvas_Help") || s.IsActive("Canvas_Option"));
			}
			s.Run("click Open_Option", "click Open_Reset", "key Escape");
			Assert.True(s.IsActive("Canvas_Option") && !s.IsActive("Canvas_Reset"));
			// Two more Escapes close Option and then, with no window left, open the quit dialog. A
			// further Escape closes that dialog again.
			s.Run("key Escape", "key Escape");
			Assert.Contains("Canvas_GameClose_Text: \"Quit the game?\"", s.Run("look"));
			s.Run("key Escape");
			Assert.False(s.IsActive("Canvas_GameClose"));
			s.Run("key Escape", "click GameClose_Cancel");
			Assert.False(s.IsActive("Canvas_GameClose"));
			s.Run("key Escape", "click GameClose_Ok");
			// GameClose_Ok ends the session instead of changing the scene.
			Assert.True(s.Ended);
		}
	}

	[Fact]
	public void Job11_FirstStartHelpThenOpeningStage1_AfterwardsShop()
	{
		using (Session s = AtMain())
		{
			// m_iPlayStage is set to 7 to show that the first-start route overwrites it: closing
			// Help goes to Opening with stage 1.
			Manager.Get_Data_Manager().m_iPlayStage = 7;
			s.Run("click MoveToShop");
			Assert.True(s.IsActive("Help_1"));
			s.Run("click Close_Help");
			s.WaitFor("Opening");
			Assert.Equal(1, Manager.Get_Data_Manager().m_iPlayStage);

			Manager.Get_Data_Manager().m_bTutoial.Set(1);	// what winning the tutorial saves
			s.Restart().WaitFor("Main");
			// Once m_bTutoial is 1, the same button goes to Shop and Help does not open.
			s.Run("wait 1", "click MoveToShop", "wait 1");
			Assert.Equal("Shop", s.Scene);
		}
	}

	[Fact]
	public void Help_ClosedByEscapeInTutorial_StaysInMain()
	{
		using (Session s = AtMain())
		{
			// Escape on the first-start Help closes it without taking the Opening route, so the
			// scene stays Main.
			s.Run("click MoveToShop", "key Escape", "wait 1");
			Assert.Equal("Main", s.Scene);
			Assert.False(s.IsActive("Canvas_Help"));
		}
	}

	[Fact]
	public void Job12_OpeningTypesStoryThenTapGoesToGame()
	{
		using (Session s = AtMain())
		{
			s.Run("click MoveToShop", "click Close_Help");
			s.WaitFor("Opening");
			Assert.Equal("bgm_lobby", Bgm());
			s.Run("wait 3");
			string szStory = Manager.Get_String_Index(40010);
			string szTyped = s.Get<UILabel>("Story").text;
			// After 3 s the story label holds a non-empty beginning of text 40010 that is shorter
			// than half of it, and neither the tap target nor its image shows. Another 20 s finish
			// the text and bring up the touch label.
			Assert.True(szTyped.Length > 0 && szTyped.Length < szStory.Length / 2 && szStory.StartsWith(szTyped));
			Assert.False(s.IsActive("MoveToGame") || s.IsActive("TouchImage"));
			s.Run("wait 20");
			Assert.Equal(szStory, s.Get<UILabel>("Story").text);
			Assert.True(s.IsActive("Touch_Label"));
			s.Run("click MoveToGame", "wait 1");
			Assert.Equal("Game", s.Scene);
		}
	}

	[Fact]
	public void Job13_EndingInJapaneseShowsACode_CloseThenShop()
	{
		using (Session s = AtMain(SystemLanguage.Japanese))
		{
			Manager.Get_Scene_Manager().ChangeScene("Ending");	// as the result of stage 100 does
			s.WaitFor("Ending");
			Assert.Equal("bgm_boss", Bgm());
			s.Run("wait 1", "click CheckCode");
			string szCode = s.Get<UILabel>("TextCode").text;
			// The code must be one of texts 42110, 42120 and 42130, and in Japanese it starts with
			// the same heading.
			Assert.Contains(szCode, new[] { 42110, 42120, 42130 }.Select(Manager.Get_String_Index));
			Assert.StartsWith("クリアコード", szCode);
			s.Run("click CloseWindow");
			Assert.False(s.IsActive("CodeWindow"));
			s.Run("click MoveToShop", "wait 1");
			Assert.Equal("Shop", s.Scene);
		}
	}

	[Fact]
	public void Ending_CodeWindowOnlyInJapanese()
	{
		using (Session s = AtMain())
		{
			Manager.Get_Scene_Manager().ChangeScene("Ending");
			s.WaitFor("Ending");
			s.Run("click CheckCode");
			// In English, CheckCode opens no code window.
			Assert.False(s.IsActive("CodeWindow"));
		}
	}

	[Fact]
	public void Job36_ScenePartsBlinkSoundAndPlaceEffects()
	{
		using (Session s = Session.Start().WaitFor("Main"))
		{
			// The star effect starts at the Title's position and is inactive by 1.2 s. A file
			// named openning.png must exist in the data path by then.
			Assert.Contains("effect_star(Clone): sprite effect_star", s.Run("look"));
			Assert.Equal(s.Find("Title").transform.position, s.Find("effect_star(Clone)").transform.position);
			s.Run("wait 1.2");
			Assert.False(s.IsActive("effect_star(Clone)"));
			Assert.True(File.Exists(Path.Combine(s.DataPath, "openning.png")));

			// The MoveToShop panel blinks. Opening Help plays one more popup sound within 0.1 s,
			// and then its touch label blinks too.
			Blinks(s, () => s.Get<UIPanel>("MoveToShop").alpha);
			int iPopups = Played(s, "effect_popup");
			s.Run("click Open_Help", "wait 0.1");
			Assert.Equal(iPopups + 1, Played(s, "effect_popup"));
			Blinks(s, () => s.Get<UILabel>("Help_Touch_Label").alpha);

			s.Run("key Escape", "wait 0.5");
			Manager.Get_Scene_Manager().ChangeScene("Ending");
			s.WaitFor("Ending");
			GameObject touch = s.Find("effect_touch");
			// The touch effect sits as a child of CheckCode and is inactive a second later.
			Assert.Equal(s.Find("CheckCode").transform, touch.transform.parent);
			s.Run("wait 1");
			Assert.False(s.IsActive("effect_touch"));
		}
	}
}
