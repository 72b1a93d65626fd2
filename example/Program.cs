// The start: a console host that plays the phone's part. It builds the scenes, runs frames of
// 1/60 s and passes on the player's commands, one a line from standard input:
//   wait S | hold NAME... S | tap OBJECT METHOD | answer BUTTON | pause | resume | show
// At the end of input the app quits and its preferences are saved.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const float Step = 1f / 60f;

	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		EngineHost.Frame(Step);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0)
				Command(line.Trim());
		EngineHost.Quit();
	}

	public static void Command(string line)
	{
		Debug.Log("> " + line);
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "wait":
				EngineHost.Run(Seconds(words[1]));
				break;
			case "hold":
				Hold(words.Skip(1).Take(words.Length - 2).ToArray(), Seconds(words[words.Length - 1]));
				break;
			case "tap":
				GameObject target = Find(string.Join(" ", words.Skip(1).Take(words.Length - 2)));
				if (!target || EngineHost.Call(target, words[words.Length - 1]) == 0)
					Debug.Log("nothing to tap: " + rest);
				EngineHost.Frame(Step);
				break;
			case "answer":
				if (!EtceteraAndroid.answerAlert(rest))
					Debug.Log("no open alert has the button " + rest);
				EngineHost.Frame(Step);
				break;
			case "pause":
			case "resume":
				EngineHost.Pause(words[0] == "pause");
				break;
			case "show":
				Show();
				break;
			default:
				Debug.Log("unknown command: " + words[0]);
				break;
		}
	}

	static float Seconds(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Find(string name) { return EngineHost.sceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

	// Holds keys (space, a, d) and on-screen buttons (by object name, which may have spaces) down for a time.
	static void Hold(string[] words, float seconds)
	{
		List<string> names = new List<string>();
		for (int i = 0; i < words.Length; )
		{
			int j = words.Length;
			while (j > i + 1 && !Find(string.Join(" ", words, i, j - i)))
				j--;
			names.Add(string.Join(" ", words, i, j - i));
			i = j;
		}
		UIButton[] buttons = names.Select(Find).Where(o => o).Select(o => o.GetComponent<UIButton>()).Where(b => b).ToArray();
		KeyCode[] keys = names.Select(Key).Where(k => k != KeyCode.None).ToArray();
		foreach (string name in names)
			if (Key(name) == KeyCode.None && !buttons.Any(b => b.name == name))
				Debug.Log("nothing to hold: " + name);
		foreach (KeyCode key in keys)
			EngineHost.HoldKey(key, true);
		foreach (UIButton button in buttons)
			button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		EngineHost.Run(seconds);
		foreach (KeyCode key in keys)
			EngineHost.HoldKey(key, false);
		foreach (UIButton button in buttons)
			if (button)
				button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
	}

	static KeyCode Key(string name)
	{
		switch (name)
		{
			case "space": return KeyCode.Space;
			case "a": return KeyCode.A;
			case "d": return KeyCode.D;
			default: return KeyCode.None;
		}
	}

	// Prints the screen: the scene, the current panels, the visible texts and the copter's position.
	static void Show()
	{
		Debug.Log("scene: " + EngineHost.sceneName);
		foreach (UIPanelManager panels in EngineHost.sceneObjects.SelectMany(o => o.GetComponents<UIPanelManager>()))
			Debug.Log("panel: " + (panels.CurrentPanel ?? "none"));
		foreach (SpriteText text in EngineHost.sceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<SpriteText>()))
			if (text.renderer.enabled && text.Text.Length > 0)
				Debug.Log(text.name + ": " + text.Text);
		GameObject copter = GameObject.FindGameObjectWithTag("Player") ?? EngineHost.sceneObjects.FirstOrDefault(o => o.tag == "Player");
		if (copter)
			Debug.Log("copter: " + copter.transform.position);
	}
}
