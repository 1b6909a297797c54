// Stand-in for Unity's runtime services: Time, Input, Application, Debug, PlayerPrefs, Resources, GUI.
// Time moves only with the host's frames; nothing here reads the wall clock.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float s_fTimeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale
		{
			get { return s_fTimeScale; }
			set { if (value < 0f) throw new ArgumentException("Time.timeScale is out of range."); s_fTimeScale = value; }
		}

		internal static void Advance(float fFrame)
		{
			deltaTime = fFrame * s_fTimeScale;
			time += deltaTime;
			realtimeSinceStartup += fFrame;
		}

		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0f; s_fTimeScale = 1f; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		internal static Vector3 s_MousePosition = new Vector3(400f, 240f, 0f);

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

		internal static void Press(KeyCode key) { s_Queued.Add(key); }
		internal static void BeginFrame() { s_Down.UnionWith(s_Queued); s_Queued.Clear(); }
		internal static void EndFrame() { s_Down.Clear(); }
		internal static void Reset() { s_Queued.Clear(); s_Down.Clear(); s_MousePosition = new Vector3(400f, 240f, 0f); }
	}

	public static class Application
	{
		static string s_szDataPath;

		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static NetworkReachability internetReachability { get { return Host.Reachability; } }

		/// <summary>The saved-data folder: the setting PERSISTENT_DATA_PATH, else ~/.config/unity3d/Game.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_szDataPath == null)
				{
					s_szDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(s_szDataPath))
						s_szDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Game");
					Directory.CreateDirectory(s_szDataPath);
				}
				return s_szDataPath;
			}
			// Unity offers no setter for this path; here assigning a value replaces the saved-data
			// folder and creates it.
			set { s_szDataPath = value; Directory.CreateDirectory(value); }
		}

		/// <summary>
		/// Unity puts StreamingAssets under the application's data folder; this stub puts it under
		/// the saved-data folder instead.
		/// </summary>
		public static string streamingAssetsPath { get { return Path.Combine(persistentDataPath, "StreamingAssets"); } }

		public static void LoadLevel(string name) { Host.LoadLevel(name); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			// This only sets a flag for the host, and the method returns, unlike Unity, which
			// shuts the player down.
			Host.QuitRequested = true;
		}

		// The stand-in draws nothing: the screenshot is a blank 1x1 PNG under the saved-data folder.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.BlankPng);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message)
		{
			string szText = message == null ? "Null" : message.ToString();
			Host.Errors.Add(szText);
			Host.Log("error: " + szText);
		}
		public static void LogException(Exception exception) { LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
		/// <summary>
		/// This does nothing, where Unity pauses play mode in the editor.
		/// </summary>
		public static void Break() { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string szLine in File.ReadAllLines(FilePath))
						{
							int i = szLine.LastIndexOf('=');
							int iValue;
							if (i > 0 && int.TryParse(szLine.Substring(i + 1), out iValue)) s_Values[szLine.Substring(0, i)] = iValue;
						}
				}
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static int GetInt(string key) { int i; return Values.TryGetValue(key, out i) ? i : 0; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save()
		{
			List<string> pLines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) pLines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath, pLines);
		}

		internal static void Reload() { s_Values = null; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.LoadAsset(path); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Host.LoadAsset(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
		public static Object[] LoadAll(string path) { return Host.LoadAllAssets(path); }
		/// <summary>
		/// This frees nothing and returns nothing, where Unity starts unloading unused assets and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		// The game's data files (Assets/Resources/**, copied beside the program) are text assets.
		static Resources()
		{
			Host.AddAssetProvider(path =>
			{
				foreach (string szExt in new[] { ".csv", ".txt" })
				{
					string szFile = Path.Combine(AppContext.BaseDirectory, "Resources", path + szExt);
					if (File.Exists(szFile)) return new TextAsset(File.ReadAllText(szFile));
				}
				return null;
			});
		}
	}

	public sealed class GUIStyleState { public Color textColor; }
	public sealed class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	// Draws nothing; a button answers true once after the host tapped its label (Host.TapGui).
	public static class GUI
	{
		internal static string s_szTapped;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text, GUIStyle style) { Host.GuiTexts.Add(text); }
		public static bool Button(Rect position, string text)
		{
			Host.GuiTexts.Add("[" + text + "]");
			if (s_szTapped != text) return false;
			s_szTapped = null;
			return true;
		}
	}
}
