// The short host example: plays the engine's part. It adds the start component to the first
// GameObject, runs frames, and turns typed commands into clicks and text input:
//   show <SceneClass> [field=value ...] | click <path> | input <path> <text> | wait <seconds> | dump | quit
// A path is matched against the end of an object's full path. `--server URL` points the game elsewhere.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using ZalveFen;

/// <summary>
/// Drives the game from standard input: each command runs, then advances frames with Frames so its
/// effects and any network reply show up before the next command is read.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// UTF-8 output keeps non-ASCII label text intact when Dump prints it.
		Console.OutputEncoding = Encoding.UTF8;
		// HRGameStart.Start runs during the frames below and opens the login scene.
		new GameObject("Main").AddComponent<HRGameStart>();
		Frames(0.1f);
		// Only a first argument of exactly `--server` followed by a URL is recognised; it is
		// applied after HRGameStart.Start has created the server manager.
		if (args.Length > 1 && args[0] == "--server") { HRServerManager.GetInstance().mServerUrl = args[1]; }
		Frames(0.5f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// At most three words, so the text for `input` keeps its inner spaces: "input Box/Name
			// hello world" gives words[2] = "hello world".
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { continue; }
			switch (words[0])
			{
				case "quit": return;
				case "dump": Dump(); break;
				// `wait` with no number runs one second.
				case "wait": Frames(words.Length > 1 ? float.Parse(words[1]) : 1f); break;
				// `show` re-splits the whole line with no limit so every field=value pair becomes
				// its own word.
				case "show": Show(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
				case "click":
					GameObject button = Find(words.Length > 1 ? words[1] : "");
					// Clicking is delegated to UICamera.Click, whose bool result picks the
					// message; the second of frames after it lets a reply or scene change settle.
					Console.WriteLine(button == null ? "no such object" : UICamera.Click(button) ? "clicked " + button.name : "not clickable: " + button.name);
					Frames(1f);
					break;
				case "input":
					GameObject field = Find(words.Length > 1 ? words[1] : "");
					UIInput input = field == null ? null : field.GetComponent<UIInput>();
					if (input == null) { Console.WriteLine("no such input"); break; }
					string text = words.Length > 2 ? words[2] : string.Empty;
					// A positive characterLimit cuts longer text, e.g. limit 6 and "password1"
					// gives "passwo"; zero or below keeps the text whole.
					input.value = input.characterLimit > 0 && text.Length > input.characterLimit ? text.Substring(0, input.characterLimit) : text;
					Frames(0.1f);
					break;
				default: Console.WriteLine("commands: show, click, input, wait, dump, quit"); break;
			}
		}
	}

	/// <summary>Runs frames for that many game seconds, then on while a reply is on its way.</summary>
	private static void Frames(float seconds)
	{
		// t counts game time in 0.05 s steps, so 1 second is about 20 frames, and the loop keeps
		// running past that while Engine.WaitingForNetwork is true; each frame also sleeps 10 ms
		// of real time.
		for (float t = 0; t < seconds || Engine.WaitingForNetwork; t += 0.05f)
		{
			Engine.RunFrame(0.05f);
			System.Threading.Thread.Sleep(10);
		}
		// With seconds 0 and nothing pending the loop never runs, so this extra frame makes every
		// call advance at least one frame.
		Engine.RunFrame(0.05f);
	}

	private static void Show(string[] words)
	{
		// The name is looked up in the assembly that defines GTScene and must be a GTScene
		// subclass.
		Type type = typeof(GTScene).Assembly.GetType(words.Length > 1 ? words[1] : "");
		if (type == null || !type.IsSubclassOf(typeof(GTScene))) { Console.WriteLine("no such scene"); return; }
		// PanelBox leaves already open scenes in place, since ShowScene only clears them for
		// PanelScene.
		GTScene scene = GTSceneManager.GetInstance().ShowScene(type, PANELTYPE.PanelBox);
		// Fields are set before any frame runs, so the scene's Start already sees them.
		foreach (string pair in words.Skip(2))
		{
			string[] kv = pair.Split('=', 2);
			FieldInfo f = type.GetField(kv[0]);
			// A pair without '=' or naming no public field is reported and skipped; the rest are
			// still applied.
			if (f == null || kv.Length < 2) { Console.WriteLine("no such field " + kv[0]); continue; }
			// Convert.ChangeType turns the text into the field's type, e.g. "mItemId=5" stores int
			// 5.
			f.SetValue(scene, Convert.ChangeType(kv[1], f.FieldType));
		}
		Frames(1f);
	}

	/// <summary>
	/// Joins names from the root down with '/', e.g. "Root/Panel/BtnOk".
	/// </summary>
	private static string FullPath(Transform t) { return t.parent == null ? t.name : FullPath(t.parent) + "/" + t.name; }

	/// <summary>The last object, active ones first, whose full path ends with the path.</summary>
	private static GameObject Find(string path)
	{
		// Inactive objects are included; a path must equal the full path or match a tail starting
		// after a '/', so "Ok" does not match ".../BtnOk".
		var all = Engine.GetRootObjects().SelectMany(r => r.GetComponentsInChildren<Transform>(true))
			.Where(t => FullPath(t) == path || FullPath(t).EndsWith("/" + path)).ToList();
		// The last active match wins; when none is active the last match of all is used.
		Transform found = all.LastOrDefault(t => t.gameObject.activeInHierarchy) ?? all.LastOrDefault();
		return found == null ? null : found.gameObject;
	}

	private static void Dump()
	{
		foreach (GTScene scene in GTSceneManager.GetInstance().GetOpenScenes())
		{
			Console.WriteLine("== " + scene.GetType().Name);
			DumpObject(scene.transform, 1);
		}
		// Without the includeInactive argument, inactive warning or waiting nodes are left out, so
		// only shown messages print.
		foreach (Transform t in HRSceneManager.GetInstance().GetComponentsInChildren<Transform>())
		{
			UILabel label = t.GetComponent<UILabel>();
			if (t.name == "WarmingText") { Console.WriteLine("== warning: " + label.text); }
			if (t.name == "PanelWaiting") { Console.WriteLine("== waiting: " + label.text); }
		}
	}

	private static void DumpObject(Transform t, int depth)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			// An inactive child is skipped together with its whole subtree.
			if (!child.gameObject.activeSelf) { continue; }
			// Two spaces per level; children directly under a scene get two spaces.
			StringBuilder line = new StringBuilder(new string(' ', depth * 2) + child.name);
			UILabel label = child.GetComponent<UILabel>();
			UISprite sprite = child.GetComponent<UISprite>();
			UIInput input = child.GetComponent<UIInput>();
			PUIImageButton button = child.GetComponent<PUIImageButton>();
			// Markers follow the name: quoted label text, [sprite], input="value" and (pressed)
			// for a button in its Downed state.
			if (label != null && label.enabled && label.text.Length > 0) { line.Append(" \"" + label.text + "\""); }
			if (sprite != null && sprite.enabled && sprite.spriteName.Length > 0) { line.Append(" [" + sprite.spriteName + "]"); }
			if (input != null) { line.Append(" input=\"" + input.value + "\""); }
			if (button != null && button.currentType == PUIImageButton.BTNTYPE.Downed) { line.Append(" (pressed)"); }
			Console.WriteLine(line);
			DumpObject(child, depth + 1);
		}
	}
}
