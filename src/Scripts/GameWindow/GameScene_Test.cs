/*
 * Debug overlay: while time isn't stopped, it draws smoothed frame time and FPS, and a row of
 * buttons that set speed 1, 4 or 8, end the game as a win or a loss, or add 500 gold and refresh
 * the slot visuals.
 */
using UnityEngine;

public class GameScene_Test : MonoBehaviour {
	
	private float deltaTime = 0f;
	
	void OnGUI() {			
		// Hidden only at timeScale 0; the skill slowdown to 0.001 still shows it.
		if(Time.timeScale > 0f) {
			int w = Screen.width, h = Screen.height;
			GUIStyle style = new GUIStyle();
			
			Rect rect = new Rect(0f, h - 100f, w, h*2/100);
			style.alignment = TextAnchor.UpperLeft;
			style.fontSize = h * 6 / 100;
			style.normal.textColor = new Color (1f, 1f, 1f, 1f);
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label(rect, text, style);
			
			// Layout is scaled from an 800×480 reference: at 1600×960 the buttons are 200×140 at x
			// 20, y 120, spaced 220 apart.
			int buttonX = w*10/800;
			int buttonY = h*60/480;
			int buttonWidth = w*100/800;
			int buttonHeight = h*70/480;
			int buttonSpacing = w*110/800;
			
			
			if (GUI.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight), "X1")) {
				Time.timeScale = 1f;
			}
			
			buttonX = buttonX + buttonSpacing;
			if (GUI.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight), "X4")) {
				Time.timeScale = 4f;
			}
			
			buttonX = buttonX + buttonSpacing;
			if (GUI.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight), "X8")) {
				Time.timeScale = 8f;
			}
			
			buttonX = buttonX + buttonSpacing;
			if (GUI.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight), "승리")) {
				GameScene._t.Game_Over(true);
			}
			
			buttonX = buttonX + buttonSpacing;
			if (GUI.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight), "패배")) {
				GameScene._t.Game_Over(false);
			}
			
			buttonX = buttonX + buttonSpacing;
			if (GUI.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight), "골드업")) {
				Manager.Get_Data_Manager().Gold = Manager.Get_Data_Manager().Gold + 500;
				GameScene._t.GetUI().CheckVisibleSlot();
			}
		}
	}
	
	void Update() {
		// Moving average with 10% weight per frame, e.g. 0.016 with a 0.026 s frame becomes 0.017.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
}
