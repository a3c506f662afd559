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
		// The Inspector arrays of the missing art that the code indexes past their first element.
		foreach (string a in new[] { "PVEUiPlayerMagic.energyBarAniDic", "PVEUiPlayerMagic.energyMaxAniDic", "PVEUiSkillTip.energyLabelArray" }) Engine.ArraySizes[a] = 5;
		foreach (string a in new[] { "PVEUiGameOverTip.effectStar", "PVEUiGameOverTip.sprStar", "UiStageItem.sprStarArr" }) Engine.ArraySizes[a] = 3;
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
				case "rename": Rename(words); break;
				case "swap": case "skill": if (!PveInput(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(int.Parse).ToArray(), words[0] == "swap")) Console.WriteLine("no PvE board"); break;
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

	/// <summary>
	/// The PvE board as a user plays it, through the handlers PVEGemItem and PVEUiSkillBarBtn listen on. `swap COL ROW COL ROW`:
	/// press the first gem, move the pointer onto the second (the camera's last hit, which PVESwap polls while pressed), release.
	/// `skill N`: press the skill bar's button N (its index N-1), drag it onto the board, release.
	/// </summary>
	static bool PveInput(int[] n, bool swap)
	{
		SceneFightPVE fight = global::Main.scene == null ? null : global::Main.scene.fightPVE;
		if (fight == null) return false;
		if (swap)
		{
			PVEGemItem a = fight.gem.GetGem(n[0], n[1]), b = fight.gem.GetGem(n[2], n[3]);
			if (a == null || b == null) { Console.WriteLine("no gem at " + (a == null ? n[0] + " " + n[1] : n[2] + " " + n[3])); return true; }
			UICamera.Notify(a.eventListener.gameObject, "OnPress", true);
			Engine.Frame();
			UICamera.lastHit = new RaycastHit { collider = b.collider };
			Engine.Frame();
			UICamera.Notify(a.eventListener.gameObject, "OnPress", false);
			UICamera.lastHit = new RaycastHit();
			Engine.Frame();
			return true;
		}
		PVEUiSkillBarBtn btn = fight.res.skillBar.btnArray.FirstOrDefault(x => x.index == n[0] - 1 && x.gameObject.activeInHierarchy);
		if (btn == null) { Console.WriteLine("no skill button " + n[0]); return true; }
		GameObject go = btn.eventListener.gameObject;
		UICamera.Notify(go, "OnPress", true);
		Engine.Frame();
		Input.mousePosition = UICamera.mainCamera.WorldToScreenPoint(fight.res.gridLayer.position);
		UICamera.Notify(go, "OnDrag", Vector2.zero);
		UICamera.Notify(go, "OnDragEnd", null);
		UICamera.Notify(go, "OnPress", false);
		Input.mousePosition = Vector3.zero;
		Engine.Frame();
		return true;
	}

	/// <summary>Names an object as the missing art names it: a placeholder array holds one element named after its field.</summary>
	static void Rename(string[] words)
	{
		GameObject go = Find(words[1]);
		if (go != null && words.Length > 2) go.name = words[2];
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
		// On a PvE board, its gem types row by row (column 0 first; "." for an empty cell), as the player sees the board.
		SceneFightPVE fight = scene as SceneFightPVE;
		if (fight != null && fight.gem != null)
			for (int row = 0; row < 8; row++)
				Console.WriteLine("board " + row + ": " + string.Join(" ", Enumerable.Range(0, 8).Select(col => fight.gem.GetGem(col, row) == null ? "." : fight.gem.GetGem(col, row).type.ToString())));
	}
}
