// The tests' base: each test starts the app anew on a preferences file of its own, and drives it
// through the example's scenes and commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DallaVo;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static GameTest() { Scenes.Register(); }

	// The leaderboard controller's facade as a new process has it, before any scene runs.
	static readonly FieldInfo facade = typeof(OpenFeintController).GetField("openFeint", BindingFlags.NonPublic | BindingFlags.Static);
	static readonly object firstFacade = facade.GetValue(null);

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		NewRun();
	}

	public void Dispose() { File.Delete(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")); }

	/// <summary>A new start of the app: everything is forgotten but the preferences file.</summary>
	protected static void NewRun()
	{
		EngineHost.Reset();
		typeof(CurrencyManager).GetField("retrievedCurrency", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Renew(ShopController.Instance);
		Renew(SkipController.Instance);
		Renew(FPSCounter.Instance);
		facade.SetValue(null, firstFacade);
		LoadGameScript.sceneToLoad = null;
	}

	// The singletons live for the process: their constructor runs again on cleared fields.
	static void Renew(object singleton)
	{
		Type type = singleton.GetType();
		foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			f.SetValue(singleton, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes).Invoke(singleton, null);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	protected static void Frame() { EngineHost.Frame(Program.Step); }

	/// <summary>Loads a scene as the engine does, at the end of a frame.</summary>
	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Frame();
	}

	protected static GameObject Find(string name) { return EngineHost.sceneObjects.FirstOrDefault(o => o.name == name); }
	protected static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }
	protected static string Panel(string manager = "PanelManager") { return Get<UIPanelManager>(manager).CurrentPanel; }

	/// <summary>From the launch to the main menu, as the phone starts the app.</summary>
	protected static void StartApp()
	{
		Load("Launch");
		EngineHost.Run(1f);
		Assert.Equal("MainMenu", EngineHost.sceneName);
	}

	/// <summary>Flies the copter: a climb, then lift held and let go in turns, which keeps its height.</summary>
	protected static void Hover(int turns)
	{
		Do("hold space 0.6");
		for (int i = 0; i < turns; i++)
			Do("wait 0.3", "hold space 0.3");
	}

	/// <summary>Plays the loaded level from the pad to the landing platform and the win panel.</summary>
	protected static void FlyAndLand()
	{
		Do("wait 0.5");
		Hover(8);
		Do("wait 3");
	}

	/// <summary>What the game and the stand-ins print while the action runs.</summary>
	protected static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Debug.Log(Guid.NewGuid());
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>A tagged box of the given size, as an obstacle or pickup is in a level.</summary>
	protected static GameObject Thing(string name, string tag, GameObject parent, float x, float y, float z, float size)
	{
		GameObject thing = Scenes.Make(name, parent, x, y, z);
		thing.tag = tag;
		Scenes.Box(Scenes.Scaled(thing, size, size, size));
		return thing;
	}

	protected static Helecopter Copter { get { return Get<Helecopter>("Player"); } }
}
