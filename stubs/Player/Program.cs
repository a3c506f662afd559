// The Player host (stand-in for the Unity player): makes the first scene, runs frames and reads typed input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Engine.Serialized = Scenes.Wire;
		GameObject main = Engine.CreatePlaceholder("Main");
		main.AddComponent<global::Main>();
		Engine.LoadFirstScene("SceneLogin");
		Engine.Frame();
		string line;
		while ((line = input.ReadLine()) != null && !Application.isQuitting)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "quit": Environment.Exit(0); break;
				case "wait": for (float t = 0; t < float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture); t += Engine.Step) Engine.Frame(); break;
				case "show": Show(); break;
				case "click": Click(words); break;
				case "type": Type(words); break;
				case "native": Native(words); break;
				default: Console.WriteLine("unknown command " + words[0]); break;
			}
		}
		Environment.Exit(0);
	}

	static GameObject Find(string name)
	{
		GameObject go = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => Path(g).EndsWith("/" + name));
		if (go == null) Console.WriteLine("no active object " + name);
		return go;
	}

	/// <summary>An object's path from its root; a NAME of the typed input matches the end of it ("parent/child" or "child").</summary>
	static string Path(GameObject go) { return (go.transform.parent == null ? "" : Path(go.transform.parent.gameObject)) + "/" + go.name; }

	/// <summary>Raises the click as NGUI's UICamera does: OnClick on the object's components, UIEventListener among them.</summary>
	static void Click(string[] words)
	{
		GameObject go = Find(string.Join(" ", words.Skip(1)));
		if (go != null) UICamera.Notify(go, "OnClick", null);
		Engine.Frame();
	}

	static void Type(string[] words)
	{
		GameObject go = Find(words[1]);
		if (go != null) go.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
		Engine.Frame();
	}

	/// <summary>`native OBJECT METHOD [ARG]`: a call from the device's native side, as UnitySendMessage delivers it.</summary>
	static void Native(string[] words)
	{
		string[] call = words.Length > 2 ? words[2].Split(' ', 2) : new string[0];
		GameObject go = call.Length > 0 ? Find(words[1]) : null;
		if (go != null) { if (call.Length > 1) go.SendMessage(call[0], call[1]); else go.SendMessage(call[0]); }
		Engine.Frame();
	}

	static void Show()
	{
		SceneBase scene = global::Main.scene == null ? null : global::Main.scene.currentScene;
		Console.WriteLine("scene " + (scene == null ? Application.loadedLevelName : scene.GetType().Name));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (!string.IsNullOrEmpty(label.text)) Console.WriteLine("label " + label.name + ": " + label.text);
	}
}
