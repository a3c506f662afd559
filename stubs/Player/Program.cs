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
				default: Console.WriteLine("unknown command " + words[0]); break;
			}
		}
		Environment.Exit(0);
	}

	static GameObject Find(string name, bool quiet = false)
	{
		GameObject go = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => Path(g).EndsWith("/" + name));
		if (go == null && !quiet) Console.WriteLine("no active object " + name);
		return go;
	}

	/// <summary>
	/// "PANEL/BUTTON" where BUTTON is art that is not here: a panel wires its buttons (an array, standing as one placeholder
	/// child) to one click handler, so BUTTON is made as FindChild makes a missing child of a placeholder and wired to
	/// that handler, as the art's button would be.
	/// </summary>
	static GameObject PanelButton(string name)
	{
		int cut = name.LastIndexOf('/');
		GameObject panel = cut > 0 ? Find(name.Substring(0, cut), true) : null;
		UIEventListener wired = null;
		for (int i = 0; panel != null && i < panel.transform.childCount && wired == null; i++)
		{
			UIEventListener l = panel.transform.GetChild(i).GetComponent<UIEventListener>();
			if (l != null && l.onClick != null) wired = l;
		}
		Transform button = wired == null ? null : panel.transform.FindChild(name.Substring(cut + 1));
		if (button == null) return null;
		UIEventListener.Get(button.gameObject).onClick = wired.onClick;
		return button.gameObject;
	}

	/// <summary>An object's path from its root; a NAME of the typed input matches the end of it ("parent/child" or "child").</summary>
	static string Path(GameObject go) { return (go.transform.parent == null ? "" : Path(go.transform.parent.gameObject)) + "/" + go.name; }

	/// <summary>Raises the click as NGUI's UICamera does: OnClick on the object's components, UIEventListener among them.</summary>
	static void Click(string[] words)
	{
		string name = string.Join(" ", words.Skip(1));
		GameObject go = Find(name, true) ?? PanelButton(name);
		if (go != null) UICamera.Notify(go, "OnClick", null);
		else Console.WriteLine("no active object " + name);
		Engine.Frame();
	}

	static void Type(string[] words)
	{
		GameObject go = Find(words[1]);
		if (go != null) go.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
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
