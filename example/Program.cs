using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game on the engine stand-in from typed commands, one a line, and prints after each
/// what the screen shows.
/// </summary>
public static class Program
{
	/// <summary>
	/// One frame lasts 1/32 s, a step that adds up exactly.
	/// </summary>
	public const float step = 1 / 32f;

	public static void Main ()
	{
		Scenes.Register();
		Engine.Start("startScreen");
		Engine.Frame(step);
		Show();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			Play(words);
			Show();
		}
	}

	/// <summary>
	/// Runs the frames of one command: click, rclick, scroll up|down [frames], down KEY, up KEY,
	/// aim X Y Z, wait SECONDS.
	/// </summary>
	public static void Play (params string[] words)
	{
		int frames = 1;
		switch (words[0]) {
		case "click":
			Input.down.Add("mouse 0");
			break;
		case "rclick":
			Input.down.Add("mouse 1");
			break;
		case "scroll":
			frames = words.Length > 2 ? int.Parse(words[2]) : 1;
			break;
		case "down":
			Input.down.Add(words[1]);
			break;
		case "up":
			Input.up.Add(words[1]);
			break;
		case "aim":
			float[] p = words.Skip(1).Select(float.Parse).ToArray();
			GameObject.FindWithTag("Player").transform.LookAt(new Vector3(p[0], p[1], p[2]));
			break;
		case "wait":
			frames = (int)Math.Round(float.Parse(words[1]) / step);
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return;
		}
		for (int i = 0; i < frames && !Engine.quit; i++) {
			if (words[0] == "scroll")
				Input.scroll = words[1] == "up" ? 0.1f : -0.1f;
			Engine.Frame(step);
		}
	}

	static void Show ()
	{
		Camera cam = Camera.main;
		Console.WriteLine("[" + Application.loadedLevelName + "]" + (cam == null ? "" : " field of view " + cam.fieldOfView.ToString("0.0") + " " + cam.replacementShader?.name));
		if (Engine.gui.Count > 0)
			Console.WriteLine("  gui: " + string.Join("; ", Engine.gui));
		foreach (TextMesh text in Engine.objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null && t.text != null))
			Console.WriteLine("  text: " + text.text);
		foreach (GameObject o in new[] { "Player", "wayPointer", "targetnpc", "npc", "itemColor" }.SelectMany(GameObject.FindGameObjectsWithTag)) {
			Animator anim = o.GetComponent<Animator>();
			Console.WriteLine("  " + o.tag + " " + o.name + " at " + o.transform.position + " " + o.renderer?.material.color
				+ (anim == null ? "" : " " + string.Join(" ", anim.triggers)));
		}
		if (Engine.quit)
			Console.WriteLine("quit");
	}
}
