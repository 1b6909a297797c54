// Scenes Shop and SelectStage, built as the engine would load them.
using UnityEngine;

namespace GamePlayer
{
	public static class ShopScenes
	{
		static readonly int[] DiaPacks = { 45000, 26000, 12000, 5500, 3150, 1000 };

		public static void Register()
		{
			Host.RegisterScene("Shop", Shop);
			Host.RegisterScene("SelectStage", SelectStage);
		}

		// ------------------------------------------------------------------ Shop

		// The diamonds, the heroes/units/items pages (one shown at a time), the dia shop, the free window
		// and the speech bubble (time left until the next free diamonds).
		static void Shop()
		{
			GameObject root = Make.Obj("UI Root");
			root.AddComponent<AutoScale>();
			ShopScene shop = root.AddComponent<ShopScene>();
			shop.m_DiaNumber = Make.Label("DiaNumber", root);
			Make.Button("OpenDiaShop", root, shop, "OpenDiaShop");
			Make.Button("OpenFree", root, shop, "OpenFree");
			Make.Button("MoveToMain", root, shop, "MoveToMain");
			Make.Button("MoveToSelectStage", root, shop, "MoveToSelectStage");

			ShopTabs tabs = root.AddComponent<ShopTabs>();
			GameObject heroes = Page("Heroes", root, true), units = Page("Units", root, false), items = Page("Items", root, false);
			tabs.m_Pages = new[] { heroes, units, items };
			Make.Button("ShowHeroes", root, tabs, "Show", heroes);
			Make.Button("ShowUnits", root, tabs, "Show", units);
			Make.Button("ShowItems", root, tabs, "Show", items);
			for (int i = 33010; i <= 33090; i += 10) CharSlot<ShopSlot_Hero>(Table(heroes), i, "Hero", "hero_");
			for (int i = Data_Manager.m_iKarosIndex; i <= 32090; i += 10) CharSlot<ShopSlot_Unit>(Table(units), i, "Unit", "cat_");
			for (int i = 61010; i <= Data_Manager.m_iSpeed3Index; i += 10) ItemSlot(Table(items), i);

			GameObject dia = shop.DiaShopWindow = Make.Obj("DiaShopWindow", root, false);
			Make.Sprite2D("DiaShop_BG", dia, "popup_diashop");
			for (int i = 1; i <= 6; i++)
			{
				GameObject go = Make.Obj("DiaSlot_" + i, dia);
				ShopSlot_Dia slot = Make.Add<ShopSlot_Dia>(go, s => s.iSlotNumber = i);
				Make.Sprite("DiaIcon_" + i, go, "icon_dia_" + i);
				Make.Label("DiaAmount_" + i, go, DiaPacks[i - 1].ToString("#,#"));
				Make.Button("BuyDia_" + i, go, slot, "AddDiamond");
			}
			Make.Button("CloseDiaShop", dia, shop, "CloseDiaShop");

			GameObject free = shop.FreeWindonw = Make.Obj("Free_Popup", root, false);
			Make.Sprite2D("Free_BG", free, "popup_free");
			Free_Popup popup = free.AddComponent<Free_Popup>();
			popup.titleText = Make.Label("Free_Title", free);
			popup.bodyText = Make.Label("Free_Body", free);
			Make.Button("ShareTwitter", free, shop, "ClickFreePopupTwitter");
			Make.Button("ShareFacebook", free, shop, "ClickFreePopupFacebook");
			Make.Button("CloseFreePopup", free, shop, "CloseFreePopup");

			GameObject bubble = shop.SpeechBubble = Make.Obj("SpeechBubble", root, false);
			bubble.AddComponent<UIPanel>();
			Make.Sprite2D("Bubble_BG", bubble, "speech_bubble");
			Speech_Bubble speech = bubble.AddComponent<Speech_Bubble>();
			speech.titleText = Make.Label("Bubble_Title", bubble);
			speech.bodyText = Make.Label("Bubble_Time", bubble);
		}

		// A page: its scroll view holding the "Table" (the slots find it by that name while their page is the one shown).
		static GameObject Page(string name, GameObject root, bool active)
		{
			GameObject page = Make.Obj(name, root, active);
			GameObject view = Make.Obj(name + "_Scroll", page);
			view.AddComponent<UIScrollView>();
			Make.Obj("Table", view).AddComponent<UITable>();
			return page;
		}

		static GameObject Table(GameObject page) { return page.transform.GetChild(0).GetChild(0).gameObject; }

		// A slot's row: tagged "Expand", its UI2DSprite hidden while expanded, an icon and the expand button.
		static T Row<T>(GameObject table, string name, int index, string icon) where T : MonoBehaviour
		{
			GameObject row = Make.Obj(name, table);
			row.tag = "Expand";
			row.AddComponent<UI2DSprite>().spriteName = "shop_slot";
			T slot = row.AddComponent<T>();
			Make.Set(slot, "Index", index);
			Make.Set(slot, "Scroll_View", table.transform.parent.GetComponent<UIScrollView>());
			Make.Set(slot, "Image_CharIcon", Make.Sprite("Icon_" + index, row, icon));
			Make.Button("Expand_" + index, row, slot, "ExpandMenu");
			return slot;
		}

		// The expanded detail (ExpandObject, inactive): the price group (diamond icon and number) and close.
		static GameObject Detail(MonoBehaviour slot, int index)
		{
			GameObject detail = Make.Obj("Detail_" + index, slot.gameObject, false);
			Make.Add<UI2DSprite>(detail, w => { w.spriteName = "shop_slot_open"; w.height = 300; });
			Make.Set(slot, "ExpandObject", detail);
			GameObject price = Make.Obj("PriceGroup_" + index, detail);
			Make.Sprite("DiaIcon_" + index, price, "icon_dia");
			Make.Set(slot, "Text_DiaNumber", Make.Label("Price_" + index, price));
			Make.Set(slot, "GO_Group_Diamond", price);
			Make.Button("Close_" + index, detail, slot, "CloseMenu");
			return detail;
		}

		// A hero or a unit (ShopSlot_Hero and ShopSlot_Unit have the same fields): level on the row; HP and power now
		// and next, price, Upgrade (a hero: Buy too; a unit: the stage it needs) in the detail.
		static void CharSlot<T>(GameObject table, int index, string kind, string icon) where T : MonoBehaviour
		{
			string id = "_" + index;
			T slot = Row<T>(table, kind + id, index, icon + (index / 10 % 10).ToString("00"));
			Make.Set(slot, "Text_LV", Make.Label("LV" + id, slot.gameObject));
			GameObject detail = Detail(slot, index);
			GameObject next = Make.Obj("Next" + id, detail);
			Make.Set(slot, "GO_Next_Status", next);
			foreach (string stat in new[] { "HP", "Power" })
			{
				Make.Set(slot, "Text_Now" + stat, Make.Label(stat + id, detail));
				Make.Set(slot, "Image_Now" + stat, Make.Sprite2D(stat + "Bar" + id, detail, "bar_" + stat.ToLower()));
				Make.Set(slot, "Text_Next" + stat, Make.Label("Next" + stat + id, next));
				Make.Set(slot, "Image_Next" + stat, Make.Sprite2D("Next" + stat + "Bar" + id, next, "bar_next"));
			}
			Make.Set(slot, "GO_UpgradeButton", Make.Button("Upgrade" + id, detail, slot, "Upgrade").gameObject);
			if (slot is ShopSlot_Hero) Make.Set(slot, "GO_BuyButton", Make.Button("Buy" + id, detail, slot, "Buy").gameObject);
			else Make.Set(slot, "Text_StageLock", Make.Label("StageLock" + id, detail));
		}

		// An item: count on the row; price and Buy in the detail. Speed x2 and x3 are bought once; the x3 slot is
		// "Slot2", the name the x2 slot finds it by.
		static void ItemSlot(GameObject table, int index)
		{
			bool bSpeed3 = index == Data_Manager.m_iSpeed3Index;
			ShopSlot_Item slot = Row<ShopSlot_Item>(table, bSpeed3 ? "Slot2" : "Item_" + index, index, "item_" + (index / 10 % 100).ToString("00"));
			slot.m_Permanent = index >= Data_Manager.m_iSpeed2Index;
			slot.Text_Quantity = Make.Label("Count_" + index, slot.gameObject);
			slot.GO_BuyButton = Make.Button("Buy_" + index, Detail(slot, index), slot, "Buy_Item").gameObject;
		}

		// ------------------------------------------------------------------ SelectStage

		// Ten chapters of ten stages in a scroll view that centres a chapter; the background follows by pairs of chapters.
		static void SelectStage()
		{
			GameObject root = Make.Obj("UI Root");
			root.AddComponent<AutoScale>();
			// created first: its Start sets onCenter and the drag amount before UICenterOnChild.Start recentres
			SelectStageScene scene = root.AddComponent<SelectStageScene>();
			GameObject bg = scene.m_Panel_BG = Make.Obj("Panel_BG", root);
			for (int i = 0; i < 5; i++) Make.Obj("BG_" + (i + 1), bg, true, i * 800f).AddComponent<UI2DSprite>().spriteName = "stage_bg_0" + (i + 1);
			scene.StageNumberArea = Make.Label("StageRange", root);
			scene.m_DiaNumber = Make.Label("DiaNumber", root);
			scene.ScrollDot = Make.Sprite("ScrollDot", root, "scroll_dot").gameObject;
			Make.Button("MoveLeftScroll", root, scene, "MoveLeftScroll");
			Make.Button("MoveRightScroll", root, scene, "MoveRightScroll");
			Make.Button("MoveToShop", root, scene, "MoveToShop");

			bt_BonusGame bonus = Make.Button("bt_BonusGame", root, scene, "OpenMinigamePopup").gameObject.AddComponent<bt_BonusGame>();
			bonus.m_PointSprite = Make.Sprite2D("BonusPointBar", bonus.gameObject, "bar_point");
			bonus.m_PointLabel = Make.Label("BonusPoint", bonus.gameObject);

			GameObject popup = scene.Minigame_Popup = Make.Obj("Minigame_Popup", root, false);
			Make.Sprite2D("Minigame_BG", popup, "popup_minigame");
			GameObject byDia = Make.Button("MoveToMiniGameByDia", popup, scene, "MoveToMiniGameByDia").gameObject;
			byDia.AddComponent<Minigame_Popup_bt_dia>();
			Make.Label("DiaPrice", byDia, "100");
			Minigame_Popup_bt_point byPoint = Make.Button("MoveToMiniGameByPoint", popup, scene, "MoveToMiniGameByPoint").gameObject.AddComponent<Minigame_Popup_bt_point>();
			byPoint.m_PointSprite = Make.Sprite2D("PointBar", byPoint.gameObject, "bar_point");
			byPoint.m_PointLabel = Make.Label("PointLabel", byPoint.gameObject);
			Make.Button("CloseMinigamePopup", popup, scene, "CloseMinigamePopup");

			GameObject review = scene.Review_Popup = Make.Obj("Review_Popup", root, false);
			Make.Sprite2D("Review_BG", review, "popup_review");
			Make.Label("Review_Text", review, csv: 41110);
			Make.Button("ClickOkReviewPopup", review, scene, "ClickOkReviewPopup");
			Make.Button("ClickCancelReviewPopup", review, scene, "ClickCancelReviewPopup");

			// The stage buttons are made before the chapters (both are named by number), so that `click 5` finds stage 5.
			GameObject[] stages = new GameObject[100];
			for (int i = 0; i < 100; i++) stages[i] = StageButton(scene, i + 1, (i % 10 + 1).ToString());
			GameObject view = Make.Obj("StageScroll", root);
			scene.p_UIScrollView = view.AddComponent<UIScrollView>();
			view.AddComponent<UICenterOnChild>();
			for (int c = 0; c < 10; c++)
			{
				GameObject chapter = Make.Obj((c + 1).ToString(), view, true, c * 500f);
				for (int s = 0; s < 10; s++)
				{
					Transform t = stages[c * 10 + s].transform;
					t.parent = chapter.transform;
					t.localPosition = new Vector3(-200f + s % 5 * 100f, s < 5 ? 60f : -60f, 0f);
				}
			}
		}

		// A StageSlot button named by its place in the chapter (it renames itself to the stage), which plays that stage.
		static GameObject StageButton(SelectStageScene scene, int stage, string name)
		{
			GameObject go = Make.Button(name, null, null, null).gameObject;
			Make.Wire(go, scene, "MoveToGame", go);
			StageSlot slot = go.AddComponent<StageSlot>();
			slot.StageNumber = Make.Label("Number_" + stage, go);
			slot.ImageLock = Make.Sprite("Lock_" + stage, go, "stage_lock", false).gameObject;
			slot.ImageStar1 = Make.Sprite("Star1_" + stage, go, "stage_star", false).gameObject;
			slot.ImageStar2 = Make.Sprite("Star2_" + stage, go, "stage_star", false).gameObject;
			slot.ImageStar3 = Make.Sprite("Star3_" + stage, go, "stage_star", false).gameObject;
			slot.ImageAura = Make.Sprite("Aura_" + stage, go, "stage_aura", false).gameObject;
			return go;
		}
	}

	/// <summary>NGUI's tab toggles as the shop wires them: Show(page) shows that page and hides the others.</summary>
	public class ShopTabs : MonoBehaviour
	{
		public GameObject[] m_Pages;

		void Show(GameObject page)
		{
			foreach (GameObject p in m_Pages) p.SetActive(p == page);
		}
	}
}
