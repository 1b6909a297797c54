using UnityEngine;

public class GameScene_Test : MonoBehaviour {
	
	private float deltaTime = 0f;
	
	void OnGUI() {			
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
			
			int buttonWidth = w*10/800;
			int buttonheight = h*60/480;
			int buttonwidth = w*100/800;
			int buttonheight2 = h*70/480;
			int initialWidth = w*110/800;
			
			
			if (GUI.Button(new Rect(buttonWidth,buttonheight,buttonwidth,buttonheight2), "X1")) {
				Time.timeScale = 1f;
			}
			
			buttonWidth = buttonWidth + initialWidth;
			if (GUI.Button(new Rect(buttonWidth,buttonheight,buttonwidth,buttonheight2), "X4")) {
				Time.timeScale = 4f;
			}
			
			buttonWidth = buttonWidth + initialWidth;
			if (GUI.Button(new Rect(buttonWidth,buttonheight,buttonwidth,buttonheight2), "X8")) {
				Time.timeScale = 8f;
			}
			
			buttonWidth = buttonWidth + initialWidth;
			if (GUI.Button(new Rect(buttonWidth,buttonheight,buttonwidth,buttonheight2), "승리")) {
				GameScene._t.Game_Over(true);
			}
			
			buttonWidth = buttonWidth + initialWidth;
			if (GUI.Button(new Rect(buttonWidth,buttonheight,buttonwidth,buttonheight2), "패배")) {
				GameScene._t.Game_Over(false);
			}
			
			buttonWidth = buttonWidth + initialWidth;
			if (GUI.Button(new Rect(buttonWidth,buttonheight,buttonwidth,buttonheight2), "골드업")) {
				Manager.Get_Data_Manager().Gold = Manager.Get_Data_Manager().Gold + 500;
				GameScene._t.GetUI().CheckVisibleSlot();
			}
		}
	}
	
	void Update() {
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
}
