// The Player host (stand-in for the Unity player): makes the first scene, runs frames and reads typed input.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Engine.Serialized = Scenes.Wire;
		Engine.Bundled = Scenes.Bundle;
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
				case "swap": case "skill":
					string[] move = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
					if (!PvpInput(move) && !PveInput(move.Skip(1).Select(int.Parse).ToArray(), words[0] == "swap")) Console.WriteLine("no board");
					break;
				case "native": Native(words); break;
				default: Console.WriteLine("unknown command " + words[0]); break;
			}
		}
		Environment.Exit(0);
	}

	/// <summary>NAME#N is the N-th of the active objects NAME names (`ObjMissionItem(Clone)#2`); a path after it is looked up under that one.</summary>
	static GameObject Find(string name, bool quiet = false)
	{
		var all = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject);
		Match nth = Regex.Match(name, @"^(.+?)#(\d+)(/.*)?$");
		GameObject go = all.FirstOrDefault(g => Path(g).EndsWith("/" + name));
		if (nth.Success)
		{
			GameObject at = all.Where(g => g.name != "" && Path(g).EndsWith("/" + nth.Groups[1].Value)).Skip(int.Parse(nth.Groups[2].Value) - 1).FirstOrDefault();
			go = at == null || nth.Groups[3].Value == "" ? at : all.FirstOrDefault(g => g.transform.IsChildOf(at.transform) && Path(g) == Path(at) + nth.Groups[3].Value);
		}
		if (go == null && !quiet) Console.WriteLine("no active object " + name);
		return go;
	}

	/// <summary>
	/// "ARRAY/BUTTON" where BUTTON is art that is not here: a panel wires the buttons of an array (standing as one placeholder,
	/// ARRAY, named after the field) to one click handler, so BUTTON is made as FindChild makes a missing child of a placeholder
	/// and wired to that handler ("equipinfo(Clone)/objClick/BtnUpgrade").
	/// </summary>
	static GameObject ArrayButton(string name)
	{
		int cut = name.LastIndexOf('/');
		GameObject array = cut > 0 ? Find(name.Substring(0, cut), true) : null;
		UIEventListener wired = array == null ? null : array.GetComponents<UIEventListener>().FirstOrDefault(l => l.onClick != null);
		if (wired == null) return null;
		GameObject button = array.transform.FindChild(name.Substring(cut + 1)).gameObject;
		UIEventListener.Get(button).onClick = wired.onClick;
		return button;
	}

	/// <summary>
	/// The PvP board as a user plays it: `swap COL ROW COL ROW` presses the two gems; `skill N [COL ROW]` clicks the
	/// N-th skill button of the own skill bar, then the tip's cast button, then (a skill that waits for a gem) presses that gem.
	/// </summary>
	static bool PvpInput(string[] words)
	{
		SceneFight fight = global::Main.scene == null ? null : global::Main.scene.fight;
		if (fight == null) return false;
		int[] n = words.Skip(1).Select(int.Parse).ToArray();
		if (words[0] == "swap") { PressGem(fight, n[0], n[1]); PressGem(fight, n[2], n[3]); return true; }
		Transform btn = fight.ui.playerMy.skillBar.transform.FindChild("SkillBtn" + (n[0] - 1));
		UICamera.Notify(btn.gameObject, "OnClick", null);
		Engine.Frame();
		UICamera.Notify(fight.ui.skillTip.transform.FindChild("CastingBtn").gameObject, "OnClick", null);
		Engine.Frame();
		if (fight.skill.IsReadySkill() && n.Length >= 3) PressGem(fight, n[1], n[2]);
		return true;
	}

	static void PressGem(SceneFight fight, int col, int row)
	{
		FightGemObj gem = fight.gem.GetGem(col, row);
		if (gem == null) { Console.WriteLine("no gem at " + col + " " + row); return; }
		UICamera.Notify(gem.eventListener.gameObject, "OnPress", true);
		UICamera.Notify(gem.eventListener.gameObject, "OnPress", false);
		Engine.Frame();
	}

	/// <summary>An object's path from its root; a NAME of the typed input matches the end of it ("parent/child" or "child").</summary>
	static string Path(GameObject go)
	{
		string parent = go.transform.parent == null ? "" : Path(go.transform.parent.gameObject);
		return go.name == "" ? parent : parent + "/" + go.name;
	}

	/// <summary>
	/// Raises the click as NGUI's UICamera does: OnClick on the object's components, UIEventListener among them.
	/// An object whose collider is switched off takes no click (UICamera's ray passes it by).
	/// </summary>
	static void Click(string[] words)
	{
		string name = string.Join(" ", words.Skip(1));
		GameObject go = Find(name, true) ?? ArrayButton(name);
		if (go != null && go.GetComponents<Collider>().Any(c => !c.enabled)) Console.WriteLine("not clickable " + name);
		else if (go != null) UICamera.Notify(go, "OnClick", null);
		else Console.WriteLine("no active object " + name);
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
		// On a PvE or PvP board, its gem types row by row (column 0 first; "." for an empty cell), as the player sees the board.
		SceneFightPVE pve = scene as SceneFightPVE;
		SceneFight pvp = scene as SceneFight;
		Func<int, int, string> cell = pve != null && pve.gem != null ? (col, row) => pve.gem.GetGem(col, row) == null ? "." : pve.gem.GetGem(col, row).type.ToString()
			: pvp != null && pvp.gem != null ? (col, row) => pvp.gem.GetGem(col, row) == null ? "." : pvp.gem.GetGem(col, row).type.ToString() : null;
		if (cell != null)
			for (int row = 0; row < 8; row++)
				Console.WriteLine("board " + row + ": " + string.Join(" ", Enumerable.Range(0, 8).Select(col => cell(col, row))));
	}
}
