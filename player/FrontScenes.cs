// Scenes Loading, Main, Opening, Credit and Ending, built as the engine would load them.
using UnityEngine;

namespace GamePlayer
{
	public static class FrontScenes
	{
		const string TouchText = "Touch the screen";

		public static void Register()
		{
			Host.RegisterScene("Loading", Loading);
			Host.RegisterScene("Main", MainMenu);
			Host.RegisterScene("Opening", Opening);
			Host.RegisterScene("Credit", Credit);
			Host.RegisterScene("Ending", Ending);
		}

		// Every scene's interface root: scaled to the screen.
		static GameObject Root()
		{
			GameObject root = Make.Obj("UI Root");
			root.AddComponent<AutoScale>();
			return root;
		}

		// A popup window (inactive until opened) that sounds when shown, with its title and text.
		static GameObject Window(string szName, GameObject parent, int iTitle, int iText)
		{
			GameObject go = Make.Obj(szName, parent, false);
			go.AddComponent<PlaySound>().PlaySoundAtStart = "effect_popup";
			Make.Sprite2D(szName + "_BG", go, "popup_bg");
			if (iTitle != 0) Make.Label(szName + "_Title", go, csv: iTitle);
			if (iText != 0) Make.Label(szName + "_Text", go, csv: iText);
			return go;
		}

		// A touch label that blinks (a plain label: Jalteren_UILabel sets its own colour each frame).
		static GameObject BlinkLabel(string szName, GameObject parent)
		{
			UILabel label = Make.Label(szName, parent, TouchText);
			label.gameObject.AddComponent<Label_Fade>().m_Label = label;
			return label.gameObject;
		}

		// The logo: its animation plays the logo sound; LoadingScene fades in and goes on to Main.
		static void Loading()
		{
			GameObject root = Root();
			root.AddComponent<LoadingScene>();
			Make.Sprite2D("Logo", root, "logo");
			root.AddComponent<SceneTimeline>().At(0.1f, () => Manager.Get_Audio_Manager().Play_Logo_SFX());
		}

		// The title screen: a blinking "touch" panel that starts the game, options, help, coupon (Korean only)
		// and the quit dialog. Its intro shows the coupon button, sparkles over the title and takes the
		// screenshot that the Shop's share posts.
		static void MainMenu()
		{
			GameObject root = Root();
			MainScene scene = root.AddComponent<MainScene>();
			Make.Sprite2D("Main_BG", root, "main_bg");
			GameObject title = Make.Sprite2D("Title", root, "title").gameObject;
			title.transform.localPosition = new Vector3(0f, 120f, 0f);

			GameObject start = Make.Button("MoveToShop", root, scene, "MoveToShop").gameObject;
			start.AddComponent<Panel_Fade>().m_Panel = start.AddComponent<UIPanel>();
			Make.Label("Start_Label", start, TouchText);
			Make.Button("Open_Option", root, scene, "Open_Option");
			Make.Button("Open_Help", root, scene, "Open_Help");
			MainScene_Coupon coupon = root.AddComponent<MainScene_Coupon>();
			coupon.bt_Coupon = Make.Button("Open_Coupon", root, scene, "Open_Coupon", null, false).gameObject;

			GameObject option = scene.Canvas_Option = Window("Canvas_Option", root, 40020, 0);
			foreach (string szWhat in new[] { "BGM", "SFX", "PUSH" })
				foreach (string szState in new[] { "_ON", "_OFF" })
				{
					string szMethod = "Click_" + (szWhat == "PUSH" ? "Push" : szWhat) + szState;
					Make.Set(scene, szWhat + szState, Make.Button(szWhat + szState, option, scene, szMethod).gameObject);
				}
			Make.Button("Open_Reset", option, scene, "Open_Reset");
			Make.Button("Click_Credit", option, scene, "Click_Credit");
			Make.Button("Close_Option", option, scene, "Close_Option");

			GameObject reset = scene.Canvas_Reset = Window("Canvas_Reset", root, 40030, 40040);
			Make.Button("Reset_Ok", reset, scene, "Reset_Ok");
			Make.Button("Reset_Cancle", reset, scene, "Reset_Cancle");

			GameObject help = scene.Canvas_Help = Window("Canvas_Help", root, 40050, 0);
			MainScene_Help pages = help.AddComponent<MainScene_Help>();
			Make.Button("NextPage", help, pages, "NextPage");
			pages.Help = new GameObject[6];
			for (int i = 0; i < 6; i++) pages.Help[i] = Make.Label("Help_" + (i + 1), help, csv: 40110 + i * 10).gameObject;
			pages.m_TouchLabel = BlinkLabel("Help_Touch_Label", help);
			Make.Button("Close_Help", help, scene, "Close_Help");

			GameObject couponWindow = scene.Canvas_Coupon = Window("Canvas_Coupon", root, 40060, 40070);
			scene.Input_text_Obj = Make.Obj("Input_text_Obj", couponWindow);
			scene.Input_text_Obj.AddComponent<UIInput>().onChange.Add(new EventDelegate(scene, "GetInputTextSerial"));
			scene.TEXT_ERROR = Make.Label("TEXT_ERROR", couponWindow, csv: 40080, active: false).gameObject;
			Make.Button("Click_Serial_Exchange", couponWindow, scene, "Click_Serial_Exchange");
			Make.Button("Close_Coupon", couponWindow, scene, "Close_Coupon");

			GameObject quit = scene.Canvas_GameClose = Window("Canvas_GameClose", root, 0, 40090);
			Make.Button("GameClose_Ok", quit, scene, "GameClose_Ok");
			Make.Button("GameClose_Cancel", quit, scene, "GameClose_Cancel");

			GetScreenshot shot = root.AddComponent<GetScreenshot>();
			root.AddComponent<SceneTimeline>()
				.At(0f, coupon.SetVisibleCouponIcon)
				.At(0.5f, () => Manager.Get_Effect_Manager().Play_Effect("effect_star", title.transform.position))
				.At(1f, shot.CaptureScreenShot);
		}

		// The story types itself; then a blinking touch label shows and a tap anywhere goes to the Game.
		static void Opening()
		{
			GameObject root = Root();
			OpeningScene scene = root.AddComponent<OpeningScene>();
			Make.Sprite2D("Opening_BG", root, "opening_bg");
			TypingLabel typing = root.AddComponent<TypingLabel>();
			typing.label = Make.Label("Story", root);
			typing.stringIndex = 40010;
			typing.touchImage = Make.Sprite2D("TouchImage", root, "touch", false).gameObject;
			BlinkLabel("Touch_Label", typing.touchImage);
			typing.collider = Make.Button("MoveToGame", root, scene, "MoveToGame", null, false).gameObject;
		}

		// The credits scroll up to m_LastY, then back to Main; the skip area turns on after a second.
		static void Credit()
		{
			GameObject root = Root();
			CreditScene scene = root.AddComponent<CreditScene>();
			GameObject content = scene.m_CreditContent = Make.Obj("CreditContent", root, true, 0f, -150f);
			Make.Sprite2D("Credit_Logo", content, "logo");
			Make.Label("Credit_Thanks", content, csv: 40100).transform.localPosition = new Vector3(0f, -100f, 0f);
			scene.m_LastY = 150f;
			scene.m_Collider = Make.Button("ClickSkip", root, scene, "ClickSkip", null, false).gameObject;
		}

		// After stage 100: the code window (Japanese only), and back to the Shop. Its intro plays the touch
		// effect on the button that opens the code window.
		static void Ending()
		{
			GameObject root = Root();
			EndingScene scene = root.AddComponent<EndingScene>();
			Make.Sprite2D("Ending_BG", root, "ending_bg");
			GameObject check = Make.Button("CheckCode", root, scene, "CheckCode").gameObject;
			check.transform.localPosition = new Vector3(0f, -150f, 0f);
			Make.Button("MoveToShop", root, scene, "MoveToShop");
			scene.CodeWindow = Window("CodeWindow", root, 0, 0);
			scene.TextCode = Make.Add<Jalteren_UILabel>(Make.Obj("TextCode", scene.CodeWindow)).gameObject;
			Make.Button("CloseWindow", scene.CodeWindow, scene, "CloseWindow");
			root.AddComponent<SceneTimeline>()
				.At(0.5f, () => Manager.Get_Effect_Manager().Play_Effect_At_Position("effect_touch", check.transform.position, check));
		}
	}
}
