// Stands in for the engine's player: runs frames at 60 a second and turns commands into the
// taps, drags and drops that Unity and NGUI deliver, then prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Game
{
	public static TextWriter Out = Console.Out;

	// A fresh engine with the game's scenes and prefabs, on the title screen.
	public static void Start()
	{
		Engine.Reset();
		Engine.SceneLoaded += name => Out.WriteLine("scene: " + name);
		Scenes.Register();
		Engine.LoadScene("title");
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Frame();
	}

	public static void Tap(string name)
	{
		GameObject go = Find(name);
		go.SendMessage("OnPress", true);
		go.SendMessage("OnMouseDown");
		go.SendMessage("OnPress", false);
		go.SendMessage("OnMouseUp");
		go.SendMessage("OnClick");
		Engine.Frame();
	}

	public static void Drag(string name, float dx, float dy)
	{
		GameObject go = Find(name);
		go.SendMessage("OnPress", true);
		for (int i = 0; i < 10; i++)
		{
			go.SendMessage("OnDrag", new Vector2(dx / 10, dy / 10));
			Engine.Frame();
		}
		go.SendMessage("OnPress", false);
		Engine.Frame();
	}

	public static void Drop(string name, string target)
	{
		GameObject go = Find(name), onto = Find(target);
		go.SendMessage("OnPress", true);
		onto.SendMessage("OnDrop", go);
		go.SendMessage("OnPress", false);
		Engine.Frame();
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (!go) throw new ArgumentException("no object named " + name);
		return go;
	}

	// The scene and time, each enabled label with text, and what each sound source plays.
	public static string Show()
	{
		var lines = new List<string> { FormattableString.Invariant($"{Engine.sceneName} at {Time.time:0.00} s") };
		foreach (UILabel label in Engine.Live().SelectMany(g => g.GetComponents<UILabel>()))
			if (label.enabled && label.text != "") lines.Add(label.name + ": " + label.text.Replace("\n", " / "));
		foreach (AudioSource audio in Engine.Live().SelectMany(g => g.GetComponents<AudioSource>()))
		{
			string once = string.Join(", ", audio.oneShots.GroupBy(c => c.name).Select(c => c.Count() > 1 ? c.Key + " x" + c.Count() : c.Key));
			if (audio.isPlaying || once != "")
				lines.Add("sound " + audio.name + ": " + (audio.isPlaying ? audio.clip.name + (audio.loop ? " (loop)" : "") : "-") + (once == "" ? "" : "; once: " + once));
		}
		return string.Join("\n", lines);
	}

	// One object's position, scale, colour and whether its renderer is on.
	public static string Show(string name)
	{
		GameObject go = Find(name);
		Renderer r = go.GetComponent<Renderer>();
		Color? colour = go.GetComponent<SpriteRenderer>()?.color ?? go.GetComponent<UISprite>()?.color ?? go.GetComponent<UILabel>()?.color;
		return name + ": position " + go.transform.position + " scale " + go.transform.localScale
			+ (colour.HasValue ? " colour " + colour.Value : "") + (r ? " renderer " + (r.enabled ? "on" : "off") : "");
	}

	// wait S, tap NAME, drag NAME DX DY, drop NAME TARGET, show [NAME].
	public static void Run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0] + "/" + w.Length)
			{
				case "wait/2": Wait(Number(w[1])); break;
				case "tap/2": Tap(w[1]); break;
				case "drag/4": Drag(w[1], Number(w[2]), Number(w[3])); break;
				case "drop/3": Drop(w[1], w[2]); break;
				case "show/1": Out.WriteLine(Show()); break;
				case "show/2": Out.WriteLine(Show(w[1])); break;
				default: Out.WriteLine("unknown command: " + line.Trim()); break;
			}
		}
		catch (ArgumentException e) { Out.WriteLine(e.Message); }
	}

	static float Number(string s)
	{
		if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) throw new ArgumentException("not a number: " + s);
		return f;
	}
}
