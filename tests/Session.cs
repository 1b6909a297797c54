// Runs the player as a user would, in this process: the engine stand-in is one world, so tests run
// one at a time, and each session starts from a fresh world, fresh game statics and its own save folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using GamePlayer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session : IDisposable
{
	readonly StringWriter m_Out = new StringWriter();
	readonly string m_szDataPath;
	Player m_Player;

	Session(string szDataPath, SystemLanguage language)
	{
		m_szDataPath = szDataPath;
		Host.Language = language;
		Host.ScreenWidth = 800;
		Host.ScreenHeight = 480;
		Boot();
	}

	/// <summary>A new player on a new save folder (or on the given one), language as the machine's.</summary>
	public static Session Start(SystemLanguage language = SystemLanguage.English, string dataPath = null)
	{
		string szPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		return new Session(szPath, language);
	}

	void Boot()
	{
		Host.Reset();
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Seed(1234);
		Application.persistentDataPath = m_szDataPath;
		ResetStatics();
		m_Player = new Player(m_Out);
		m_Player.Boot();
	}

	/// <summary>Closes the player and opens it again on the same save folder, as a restart would.</summary>
	public Session Restart()
	{
		m_Player.Shutdown();
		Boot();
		return this;
	}

	// A new process starts with every static as its initializer leaves it: run them again.
	static void ResetStatics()
	{
		foreach (Assembly asm in new[] { typeof(Manager).Assembly, typeof(UILabel).Assembly, typeof(Soomla.Store.StoreEvents).Assembly, typeof(Player).Assembly })
			foreach (Type t in asm.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
			}
	}

	// Runs a static constructor again: .NET runs one only once, even through TypeInitializer.Invoke.
	static void Rerun(ConstructorInfo cctor)
	{
		DynamicMethod dm = new DynamicMethod("cctor", null, Type.EmptyTypes, cctor.Module, true);
		ILGenerator il = dm.GetILGenerator();
		il.Emit(OpCodes.Call, cctor);
		il.Emit(OpCodes.Ret);
		dm.Invoke(null, null);
	}

	/// <summary>Runs player commands (as typed: "click Open_Option", "wait 2", "look") and gives what they printed.</summary>
	public string Run(params string[] commands)
	{
		int iStart = m_Out.GetStringBuilder().Length;
		foreach (string szCommand in commands)
		{
			if (m_Player.Ended) break;
			m_Player.Execute(szCommand);
		}
		return m_Out.ToString().Substring(iStart);
	}

	public string Look() { return Player.Look(); }
	public string Output { get { return m_Out.ToString(); } }
	public bool Ended { get { return m_Player.Ended; } }
	public string DataPath { get { return m_szDataPath; } }
	public string Scene { get { return Host.CurrentScene; } }

	/// <summary>The active object of that name (null where none).</summary>
	public GameObject Find(string name) { return GameObject.Find(name); }
	public T Get<T>(string name) where T : Component { GameObject go = Find(name); Assert.True(go != null, "no active object " + name); return go.GetComponent<T>(); }
	/// <summary>What `look` says of one object ("" where it shows nothing or is not active).</summary>
	public string Shows(string name) { GameObject go = Find(name); return go == null ? string.Empty : Player.Describe(go); }
	public bool IsActive(string name) { return Find(name) != null; }

	/// <summary>Goes from the start to the named scene through the game's own flow, the Main menu first.</summary>
	public Session WaitFor(string scene, float maxSeconds = 10f)
	{
		for (float t = 0f; t < maxSeconds && Host.CurrentScene != scene; t += 0.1f) Run("wait 0.1");
		Assert.Equal(scene, Host.CurrentScene);
		Run("wait 0.6");
		return this;
	}

	public IList<string> Errors { get { return Host.Errors; } }

	public void Dispose()
	{
		m_Player.Shutdown();
		Assert.True(Host.Errors.Count == 0, "errors: " + string.Join("\n", Host.Errors));
		try { Directory.Delete(m_szDataPath, true); } catch (IOException) { }
	}
}
