// The Unity player's part: registers the scenes and prefabs (built in code from the game's own
// components, as the engine would load them), opens scene "Loading", runs frames, and turns typed
// commands into taps, keys and waits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace GamePlayer
{
	/// <summary>
	/// The press state carries across commands: m_Pressed and m_bDragged tie a press, any drags and
	/// the release that follows, so a release with no drag between counts as a click.
	/// </summary>
	public sealed class Player
	{
		readonly TextWriter m_Out;
		GameObject m_Pressed;
		bool m_bDragged;
		bool m_bQuit;

		public Player(TextWriter output) { m_Out = output; }

		/// <summary>
		/// Program stops reading input as soon as this turns true, after the quit command or a quit
		/// request seen by Host.
		/// </summary>
		public bool Ended { get { return m_bQuit || Host.QuitRequested; } }

		/// <summary>
		/// Log and sound hooks are set first so that output during registration and loading is
		/// printed; every scene builder is registered before Loading is asked for.
		/// </summary>
		public void Boot()
		{
			Host.Log = s => m_Out.WriteLine("log: " + s);
			Host.Sound = s => m_Out.WriteLine("sound: " + s);
			Common.Register();
			FrontScenes.Register();
			ShopScenes.Register();
			GameScenes.Register();
			MinigameScenes.Register();
			Host.LoadScene("Loading");
		}

		/// <summary>
		/// PlayerPrefs.Save writes the stored preferences to disk before the process exits.
		/// </summary>
		public void Shutdown() { PlayerPrefs.Save(); }

		public void Execute(string szLine)
		{
			// After trimming, blank lines and lines starting with # are skipped; the command is
			// the text before the first space, and the trimmed rest is its argument, e.g. "type
			// Name Bob Smith" gives type with "Name Bob Smith", which Type splits again.
			szLine = szLine.Trim();
			if (szLine.Length == 0 || szLine.StartsWith("#")) return;
			string[] parts = szLine.Split(new[] { ' ' }, 2);
			string szArg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0])
			{
				// Parsed with the invariant culture so "0.5" means half a second on any machine
				// locale; a malformed number throws FormatException.
				case "wait": Host.Run(float.Parse(szArg, CultureInfo.InvariantCulture)); break;
				// a tap takes a frame, as on the phone: what it shows starts before the next tap
				case "click": Click(szArg); Host.Frame(); break;
				case "press": Press(szArg); Host.Frame(); break;
				case "release": Release(szArg); Host.Frame(); break;
				// Moves only the mouse X, keeps Y and runs no frame; it marks the current press as
				// dragged, so the next release sends no OnClick.
				case "drag":
					Host.MousePosition = new Vector3(float.Parse(szArg, CultureInfo.InvariantCulture), Host.MousePosition.y, 0f);
					m_bDragged = true;
					break;
				case "type": Type(szArg); Host.Frame(); break;
				case "key":
					// Enum.Parse needs a KeyCode member name in exact case, such as Escape or
					// Return.
					Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), szArg));
					Host.Frame();
					break;
				// Like drag, this runs no frame; its effect shows after the next command that runs
				// one.
				case "focus": Host.Focus(true); break;
				case "gui":
					Host.TapGui(szArg);
					Host.Frame();
					break;
				case "look": m_Out.Write(Look()); break;
				case "show": m_Out.Write(Show(szArg)); break;
				case "quit": m_bQuit = true; break;
				default: m_Out.WriteLine("unknown command: " + parts[0]); break;
			}
		}

		GameObject Target(string szName)
		{
			// GameObject.Find returns only active objects, so an inactive one is reported as
			// missing and yields null.
			GameObject go = GameObject.Find(szName);
			if (go == null) m_Out.WriteLine("no active object " + szName);
			return go;
		}

		// NGUI's camera sends its messages only to an object whose collider is on.
		static bool Touchable(GameObject go)
		{
			// An object with no Collider2D counts as touchable; only a collider that is present
			// but disabled blocks the tap.
			Collider2D col = go.GetComponent<Collider2D>();
			return col == null || col.enabled;
		}

		// A shown TouchLock covers the screen above everything: it takes every tap.
		static bool Locked(GameObject go)
		{
			// Any other active object with a TouchLock blocks the tap wherever it is; the lock
			// object itself is excluded, so it can still be tapped.
			foreach (GameObject o in Host.SceneObjects())
				if (o != go && o.activeInHierarchy && o.GetComponent<TouchLock>() != null) return true;
			return false;
		}

		void Click(string szName)
		{
			GameObject go = Target(szName);
			if (go == null || !Touchable(go) || Locked(go)) return;
			// Replays a whole tap as press down, press up, click, each step only while the object
			// is still active, because a handler may hide it and a hidden object gets none of the
			// later messages.
			go.SendMessage("OnPress", true);
			if (go.activeInHierarchy) go.SendMessage("OnPress", false);
			if (go.activeInHierarchy) go.SendMessage("OnClick");
		}

		void Press(string szName)
		{
			GameObject go = Target(szName);
			if (go == null || !Touchable(go) || Locked(go)) return;
			m_Pressed = go;
			m_bDragged = false;
			go.SendMessage("OnPress", true);
		}

		void Release(string szName)
		{
			// Falls back to the pressed object when the named one is not active; OnClick follows
			// only if the release lands on the pressed object with no drag between. m_Pressed is
			// cleared afterwards, so a second release sends only OnPress false.
			GameObject go = GameObject.Find(szName) ?? m_Pressed;
			if (go == null) return;
			go.SendMessage("OnPress", false);
			if (go == m_Pressed && !m_bDragged && go.activeInHierarchy) go.SendMessage("OnClick");
			m_Pressed = null;
		}

		void Type(string szArg)
		{
			string[] parts = szArg.Split(new[] { ' ' }, 2);
			GameObject go = Target(parts[0]);
			UIInput input = go != null ? go.GetComponent<UIInput>() : null;
			// With no text after the name the input is set empty; an object without UIInput is
			// left unchanged and nothing is printed.
			if (input != null) input.text = parts.Length > 1 ? parts[1] : string.Empty;
		}

		// ------------------------------------------------------------------ the screen

		public static string Look()
		{
			// Lists only active objects that show something, in the order SceneObjects gives them,
			// then any GUI texts on one line.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("scene: " + Host.CurrentScene);
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				string szWhat = Describe(go);
				if (szWhat.Length > 0) sb.AppendLine(go.name + ": " + szWhat);
			}
			if (Host.GuiTexts.Count > 0) sb.AppendLine("gui: " + string.Join(" ", Host.GuiTexts));
			return sb.ToString();
		}

		// What an object shows: its text, sprite, fill and colour (times its panels' alpha, as NGUI
		// draws it), whether it is a button, what it plays.
		public static string Describe(GameObject go)
		{
			List<string> parts = new List<string>();
			// Multiplies the alpha of every UIPanel from the object up to the root: panels of 0.5
			// inside 0.5 give 0.25, so a white label is described as "alpha 0.25".
			float fPanelAlpha = 1f;
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.GetComponent<UIPanel>() != null) fPanelAlpha *= t.GetComponent<UIPanel>().alpha;
			foreach (UIWidget w in go.GetComponents<UIWidget>())
			{
				if (!w.enabled) continue;
				UILabel label = w as UILabel;
				UISprite sprite = w as UISprite;
				UI2DSprite sprite2D = w as UI2DSprite;
				if (label != null) parts.Add("\"" + label.text.Replace("\n", "\\n") + "\"");
				if (sprite != null) parts.Add("sprite " + sprite.spriteName + Fill(sprite.fillAmount));
				if (sprite2D != null) parts.Add("sprite " + sprite2D.spriteName + Fill(sprite2D.fillAmount));
				Color c = w.color;
				c.a *= fPanelAlpha;
				// Full-alpha white adds nothing, so a plain white widget is described by its text
				// or sprite alone.
				if (c != Color.white) parts.Add(ColourName(c));
			}
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null) parts.Add("sprite " + sr.sprite.name + (sr.color != Color.white ? " " + ColourName(sr.color) : string.Empty));
			TextMesh tm = go.GetComponent<TextMesh>();
			if (tm != null) parts.Add("\"" + tm.text + "\"");
			UIButton button = go.GetComponent<UIButton>();
			// A button is reported as off when it is disabled or when its collider is off.
			if (button != null) parts.Add(button.isEnabled && Touchable(go) ? "button" : "button (off)");
			AudioSource audio = go.GetComponent<AudioSource>();
			if (audio != null && audio.isPlaying) parts.Add("playing " + audio.clip.name);
			return string.Join(", ", parts);
		}

		/// <summary>
		/// Only partial fills are shown: 0.456 gives " fill 0.46", and 1 gives nothing.
		/// </summary>
		static string Fill(float f) { return f < 1f ? string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", f) : string.Empty; }

		public static string ColourName(Color c)
		{
			// The colour name is matched on RGB with alpha ignored; white prints only its alpha
			// (0.5 alpha gives "alpha 0.50", Trim dropping the leading space), and unnamed colours
			// print their RGB to two decimals.
			string szAlpha = c.a < 1f ? string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", c.a) : string.Empty;
			Color opaque = new Color(c.r, c.g, c.b, 1f);
			foreach (KeyValuePair<string, Color> named in new Dictionary<string, Color>
				{ { "white", Color.white }, { "gray", Color.gray }, { "red", Color.red }, { "yellow", Color.yellow },
				  { "green", Color.green }, { "magenta", Color.magenta }, { "black", Color.black } })
				if (opaque == named.Value) return ((named.Key == "white" ? string.Empty : named.Key) + szAlpha).Trim();
			return string.Format(CultureInfo.InvariantCulture, "colour {0:0.00} {1:0.00} {2:0.00}", c.r, c.g, c.b) + szAlpha;
		}

		public static string Show(string szName)
		{
			GameObject go = null;
			foreach (GameObject o in Host.SceneObjects())
				if (o.name == szName && (go == null || o.activeInHierarchy)) go = o;
			if (go == null) return "no object " + szName + "\n";
			StringBuilder sb = new StringBuilder();
			// "inactive (parent)" means the object is active itself but one of its parents is
			// hidden.
			sb.AppendLine(go.name + ": " + (go.activeInHierarchy ? "active" : (go.activeSelf ? "inactive (parent)" : "inactive")));
			foreach (Component c in go.GetComponents<Component>())
			{
				Behaviour b = c as Behaviour;
				if (c is Transform) continue;
				sb.AppendLine("  " + c.GetType().Name + (b != null && !b.enabled ? " (disabled)" : string.Empty));
			}
			string szWhat = Describe(go);
			if (szWhat.Length > 0) sb.AppendLine("  shows: " + szWhat);
			Vector3 p = go.transform.localPosition;
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  position: {0:0.##} {1:0.##} {2:0.##}", p.x, p.y, p.z));
			Vector3 scale = go.transform.localScale;
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  scale: {0:0.##} {1:0.##} {2:0.##}", scale.x, scale.y, scale.z));
			return sb.ToString();
		}
	}
}
