// Not part of Unity: the engine's inner loop as the Unity player runs it, and the calls the host program
// (player/) makes into it: registering scenes and assets, running frames, feeding input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every Frame advances time by exactly this step, unlike Unity, where Time.deltaTime is
		/// the measured length of the last frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<string> s_SceneOrder = new List<string>();
		static readonly Dictionary<string, Func<Object>> s_AssetMakers = new Dictionary<string, Func<Object>>();
		static readonly List<Func<string, Object>> s_AssetProviders = new List<Func<string, Object>>();
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		static int s_iBuilding;
		static int s_iAsset;
		static bool s_bInFrame;
		static string s_szPendingLevel;

		public static int FrameCount { get; private set; }
		public static string CurrentScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Every Debug line goes here; the player prints it.</summary>
		public static Action<string> Log = s => Console.WriteLine("log: " + s);
		public static SystemLanguage Language = LanguageFromEnvironment();
		/// <summary>NETWORK=off: the device is offline; otherwise on Wi-Fi.</summary>
		public static NetworkReachability Reachability = Environment.GetEnvironmentVariable("NETWORK") == "off"
			? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>The screen in pixels (Screen.width, Screen.height).</summary>
		public static int ScreenWidth = 800, ScreenHeight = 480;
		/// <summary>Every sound played at a point (a one-shot sound effect) goes here; the player prints it.</summary>
		public static Action<string> Sound = s => { };
		/// <summary>What GUI.Label and GUI.Button showed in the last OnGUI pass.</summary>
		public static readonly List<string> GuiTexts = new List<string>();

		static SystemLanguage LanguageFromEnvironment()
		{
			string szLang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
			if (szLang.StartsWith("ko")) return SystemLanguage.Korean;
			if (szLang.StartsWith("ja")) return SystemLanguage.Japanese;
			if (szLang.StartsWith("zh_TW") || szLang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
			if (szLang.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
			if (szLang.StartsWith("es")) return SystemLanguage.Spanish;
			if (szLang.StartsWith("ru")) return SystemLanguage.Russian;
			return SystemLanguage.English;
		}

		// ------------------------------------------------------------------ host side

		public static void RegisterScene(string name, Action build)
		{
			if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}

		public static void RegisterAsset(string path, Func<Object> make) { s_AssetMakers[path] = make; }
		public static void AddAssetProvider(Func<string, Object> provider) { s_AssetProviders.Add(provider); }

		/// <summary>Empties the world: objects, time, input, assets, saved data re-read from its file.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) Kill(go, false);
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_Assets.Clear();
			s_szPendingLevel = null;
			s_iBuilding = s_iAsset = 0;
			CurrentScene = null;
			QuitRequested = false;
			Errors.Clear();
			GuiTexts.Clear();
			FrameCount = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
		}

		public static void Seed(int seed) { Random.s_Random = new System.Random(seed); }

		public static IEnumerable<GameObject> SceneObjects() { return s_Objects.ToArray(); }

		public static void LoadScene(string name)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_Objects.ToArray())
				if (go.m_Transform.m_Parent == null && !go.m_bDontDestroy) Kill(go, true);
			s_Objects.RemoveAll(go => go.m_bDestroyed);
			CurrentScene = name;
			Build(build);
			int iIndex = s_SceneOrder.IndexOf(name);
			foreach (GameObject go in s_Objects.ToArray())
				if (go.activeInHierarchy) SendMessage(go, "OnLevelWasLoaded", iIndex, true);
		}

		/// <summary>Runs code that makes scene objects; their messages (Awake, OnEnable) come when it ends, as on a scene load.</summary>
		public static void Build(Action build)
		{
			int iFirst = s_Objects.Count;
			s_iBuilding++;
			try { build(); }
			finally { s_iBuilding--; }
			if (s_iBuilding > 0) return;
			List<GameObject> pNew = s_Objects.GetRange(iFirst, s_Objects.Count - iFirst);
			foreach (GameObject go in pNew) go.m_bPending = false;
			foreach (GameObject go in pNew)
				if (go.m_Transform.m_Parent == null || !pNew.Contains(go.m_Transform.m_Parent.m_GameObject)) Refresh(go);
		}

		public static void Frame()
		{
			s_bInFrame = true;
			FrameCount++;
			Time.Advance(FrameTime);
			Input.BeginFrame();

			// Start before a behaviour's first Update
			bool bMore = true;
			while (bMore)
			{
				bMore = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (mb.m_bStarted || !mb.isActiveAndEnabled) continue;
					mb.m_bStarted = true;
					bMore = true;
					object result = Call(mb, "Start", null, false);
					if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
				}
			}

			// Physics advances once per frame by the frame's delta and no FixedUpdate is sent,
			// unlike Unity, which runs FixedUpdate and the physics step on their own fixed
			// timestep, zero or more times a frame.
			Physics2D.Step(Time.deltaTime);

			// Only Update is sent in this loop and no LateUpdate follows, whereas Unity calls
			// LateUpdate on every active behaviour after Update and coroutines.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_bStarted && mb.isActiveAndEnabled) Call(mb, "Update", null, false);

			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && !(b is MonoBehaviour) && b.enabled && go.activeInHierarchy) b.EngineUpdate(Time.deltaTime);
				}
			}

			RunCoroutines();

			GuiTexts.Clear();
			// OnGUI is called once per frame here, whereas Unity calls it for each GUI event, with
			// a layout and a repaint pass every frame.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_bStarted && mb.isActiveAndEnabled) Call(mb, "OnGUI", null, false);
			GUI.s_szTapped = null;

			EndOfFrame();
			s_bInFrame = false;
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int iFrames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < iFrames && !QuitRequested; i++) Frame();
		}

		public static void PressKey(KeyCode key) { Input.Press(key); }
		public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.s_MousePosition = value; } }
		public static void TapGui(string label) { GUI.s_szTapped = label; }

		public static void Focus(bool focus)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (go.activeInHierarchy) SendMessage(go, "OnApplicationFocus", focus, true);
		}

		// ------------------------------------------------------------------ engine side

		internal static void Register(GameObject go)
		{
			if (s_iAsset > 0) { go.m_bAsset = true; return; }
			go.m_bPending = s_iBuilding > 0;
			go.m_bWasActive = !go.m_bPending;
			s_Objects.Add(go);
		}

		internal static void Added(Component c)
		{
			GameObject go = c.m_GameObject;
			if (go.m_bAsset || go.m_bPending || !go.m_bWasActive) return;
			Activate(c);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && !c.m_bDestroyed) yield return (MonoBehaviour)c;
			}
		}

		/// <summary>Sends Awake/OnEnable or OnDisable where a change of SetActive or parent changed what is active.</summary>
		internal static void Refresh(GameObject go)
		{
			if (go.m_bAsset || go.m_bPending || go.m_bDestroyed) return;
			bool bNow = go.activeInHierarchy;
			if (bNow != go.m_bWasActive)
			{
				go.m_bWasActive = bNow;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (bNow) Activate(c); else Deactivate(c);
					if (go.activeInHierarchy != bNow) return;
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) Refresh(child.m_GameObject);
		}

		static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.m_bDestroyed) return;
			if (!b.m_bAwoken)
			{
				b.m_bAwoken = true;
				if (b is MonoBehaviour) Call(b, "Awake", null, false);
			}
			if (b.enabled && c.m_GameObject.activeInHierarchy && !b.m_bEnableSent)
			{
				b.m_bEnableSent = true;
				b.EngineEnable();
				if (b is MonoBehaviour) Call(b, "OnEnable", null, false);
			}
		}

		static void Deactivate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (b.m_bEnableSent)
			{
				b.m_bEnableSent = false;
				if (b is MonoBehaviour) Call(b, "OnDisable", null, false);
			}
			if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			GameObject go = b.m_GameObject;
			if (go == null || go.m_bAsset || go.m_bPending || !go.activeInHierarchy || !b.m_bAwoken) return;
			if (b.enabled && !b.m_bEnableSent)
			{
				b.m_bEnableSent = true;
				b.EngineEnable();
				if (b is MonoBehaviour) Call(b, "OnEnable", null, false);
			}
			else if (!b.enabled && b.m_bEnableSent)
			{
				b.m_bEnableSent = false;
				if (b is MonoBehaviour) Call(b, "OnDisable", null, false);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			// Outside Frame the object goes at once; Unity always delays Destroy until after the
			// current update loop and leaves immediate removal to DestroyImmediate.
			if (s_bInFrame) { if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj); }
			else DestroyNow(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null) { Kill(go, true); s_Objects.RemoveAll(o => o.m_bDestroyed); return; }
			Component c = obj as Component;
			if (c != null && !(c is Transform))
			{
				if (c.m_GameObject.activeInHierarchy) Deactivate(c);
				if (c is MonoBehaviour && ((Behaviour)c).m_bAwoken) Call(c, "OnDestroy", null, false);
				c.m_GameObject.m_Components.Remove(c);
			}
			obj.m_bDestroyed = true;
		}

		static void Kill(GameObject go, bool bMessages)
		{
			if (go.m_bDestroyed) return;
			if (bMessages && go.m_bWasActive)
			{
				go.m_bWasActive = false;
				foreach (Component c in go.m_Components.ToArray()) Deactivate(c);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) Kill(child.m_GameObject, bMessages);
			if (bMessages)
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && ((Behaviour)c).m_bAwoken) Call(c, "OnDestroy", null, false);
			foreach (Component c in go.m_Components) c.m_bDestroyed = true;
			go.m_bDestroyed = true;
			if (go.m_Transform.m_Parent != null && !go.m_Transform.m_Parent.m_bDestroyed)
				go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
		}

		static void EndOfFrame()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object[] pQueue = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object obj in pQueue) DestroyNow(obj);
			}
			if (s_szPendingLevel != null)
			{
				string szLevel = s_szPendingLevel;
				s_szPendingLevel = null;
				s_bInFrame = false;
				LoadScene(szLevel);
			}
		}

		internal static void LoadLevel(string name)
		{
			if (s_bInFrame) s_szPendingLevel = name;
			else LoadScene(name);
		}

		// ------------------------------------------------------------------ assets

		internal static Object LoadAsset(string path)
		{
			Object asset;
			if (s_Assets.TryGetValue(path, out asset)) return asset;
			Func<Object> make;
			s_iAsset++;
			try
			{
				if (s_AssetMakers.TryGetValue(path, out make)) asset = make();
				else
					foreach (Func<string, Object> provider in s_AssetProviders)
						if ((asset = provider(path)) != null) break;
			}
			finally { s_iAsset--; }
			if (asset != null && string.IsNullOrEmpty(asset.name))
				asset.name = path.Substring(path.LastIndexOf('/') + 1);
			s_Assets[path] = asset;
			return asset;
		}

		internal static Object[] LoadAllAssets(string folder)
		{
			List<Object> pList = new List<Object>();
			foreach (string szPath in new List<string>(s_AssetMakers.Keys))
				if (szPath.StartsWith(folder + "/")) pList.Add(LoadAsset(szPath));
			return pList.ToArray();
		}

		// ------------------------------------------------------------------ cloning

		internal static Object Clone(Object original, Action<Transform> place)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.m_GameObject : original as GameObject;
			// Unity clones such assets as well, so a ScriptableObject or material gives a new copy
			// there; here the same reference comes back.
			if (src == null)
				return original;    // other assets (clips, sprites) are shared
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = null;
			int iOld = s_iAsset;
			s_iAsset = 0;
			s_iBuilding++;
			try
			{
				copy = CloneTree(src, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				if (place != null) place(copy.m_Transform);
			}
			finally { s_iBuilding--; s_iAsset = iOld; }
			if (s_iBuilding == 0)
			{
				MarkReady(copy);
				Refresh(copy);
			}
			return comp != null ? (Object)map[comp] : copy;
		}

		static void MarkReady(GameObject go)
		{
			go.m_bPending = false;
			foreach (Transform child in go.m_Transform.m_Children) MarkReady(child.m_GameObject);
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.tag = src.tag;
			go.m_bActiveSelf = src.m_bActiveSelf;
			go.m_Transform.CopyLocal(src.m_Transform);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_bDestroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = go;
				go.m_Components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.m_Transform.m_Children)
			{
				GameObject cc = CloneTree(child.m_GameObject, map);
				cc.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(cc.m_Transform);
			}
			return go;
		}

		static readonly Dictionary<Type, List<FieldInfo>> s_Serialized = new Dictionary<Type, List<FieldInfo>>();

		static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> pList;
			if (s_Serialized.TryGetValue(type, out pList)) return pList;
			pList = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					pList.Add(f);
				}
			s_Serialized[type] = pList;
			return pList;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object value;
				if (Convert(f.GetValue(src), map, out value)) f.SetValue(dst, value);
			}
		}

		// What Unity's serialization carries over: plain values, references (remapped inside the clone),
		// arrays and lists of those, and [Serializable] classes copied field by field.
		static bool Convert(object value, Dictionary<object, object> map, out object result)
		{
			result = value;
			// A null array, list or [Serializable] class field stays null in the clone, whereas
			// Unity's serializer gives such fields an empty array or list or a new instance.
			if (value == null) return true;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return true;
			if (value is Object)
			{
				object mapped;
				if (map.TryGetValue(value, out mapped)) result = mapped;
				return true;
			}
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) { object v; Convert(src.GetValue(i), map, out v); dst.SetValue(v, i); }
				result = dst;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) { object v; Convert(item, map, out v); dst.Add(v); }
				result = dst;
				return true;
			}
			// The copy takes the value's runtime type, whereas Unity's serializer, without
			// SerializeReference, rebuilds the value as the field's declared type.
			if (t.IsSerializable && t.IsClass && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, map);
				result = copy;
				return true;
			}
			return false;
		}

		// ------------------------------------------------------------------ messages

		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] FindMethods(Type type, string name)
		{
			(Type, string) szKey = (type, name);
			MethodInfo[] found;
			if (s_Methods.TryGetValue(szKey, out found)) return found;
			found = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethod) continue;
					int n = m.GetParameters().Length;
					if (n < 2 && found[n] == null) found[n] = m;
				}
			s_Methods[szKey] = found;
			return found;
		}

		/// <summary>Calls the component's method of that name (any access), with the value where it takes one.</summary>
		public static object Call(Component c, string name, object value, bool bHasValue)
		{
			MethodInfo[] m = FindMethods(c.GetType(), name);
			MethodInfo method = null;
			object[] args = null;
			if (bHasValue && m[1] != null && (value == null || m[1].GetParameters()[0].ParameterType.IsInstanceOfType(value)))
			{
				method = m[1];
				args = new object[] { value };
			}
			else if (m[0] != null) method = m[0];
			if (method == null) return null;
			try { return method.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool bHasValue)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_bDestroyed) Call(c, name, value, bHasValue);
		}

		// ------------------------------------------------------------------ coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Coroutines)
				if (co.m_Owner == (object)owner) co.m_bDone = true;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.m_Routine.MoveNext()) { co.m_bDone = true; return; }
			}
			catch (Exception e)
			{
				co.m_bDone = true;
				Debug.LogException(e);
				return;
			}
			co.m_iMinFrame = FrameCount + 1;
			// Only WaitForSeconds delays by time, and any other yielded value, a nested Coroutine
			// included, waits one frame; Unity waits for a yielded Coroutine to finish and for
			// WaitForEndOfFrame or WaitForFixedUpdate to reach their points.
			WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
			co.m_fResumeTime = wait != null ? Time.time + wait.m_fSeconds : 0f;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_bDone || co.m_Owner.m_bDestroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_bDone = true; continue; }
				if (FrameCount >= co.m_iMinFrame && Time.time >= co.m_fResumeTime) Step(co);
			}
			s_Coroutines.RemoveAll(co => co.m_bDone);
		}
	}
}
