/*
 * Drives the game from typed commands: it registers the scenes, loads MainMenu, runs one frame,
 * then hands each line from standard input to Commands.Run. Most commands act on the active scene
 * through GameObject.Find and then advance one frame through Host, so their effects show up before
 * the next line is read.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: registers the scenes, loads MainMenu and reads typed commands from
/// standard input, running one frame after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadScene("MainMenu");
		Host.Frame();
		string line;
		// The loop stops at end of input, on a quit request, or when Run returns false.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			if (!Commands.Run(line, Console.Out)) break;
	}
}

public static class Commands
{
	/// <summary>Runs one command; false once the program should end.</summary>
	public static bool Run(string line, TextWriter output)
	{
		// The line splits into at most two words, so the argument keeps its inner spaces: "click
		// Play Button" gives "click" and "Play Button".
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click": Click(arg, output); break;
			case "down":
			case "up":
				PointerEvents pointer = GameObject.Find(arg)?.GetComponent<PointerEvents>();
				if (pointer == null) output.WriteLine("no active on-screen button " + arg);
				else (words[0] == "down" ? pointer.down : pointer.up).Invoke();
				break;
			case "press":
			case "release":
				// A name that parses as a KeyCode sets that key; any other name sets a virtual
				// button.
				if (Enum.TryParse(arg, out KeyCode key)) Input.SetKey(key, words[0] == "press");
				else Input.SetButton(arg, words[0] == "press");
				break;
			case "wait":
				// The time is parsed with the invariant culture, so "0.5" reads the same
				// everywhere. Wait returns without the extra frame.
				Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				return !Host.QuitRequested;
			case "show": Show(output); break;
			case "quit": return false;
			default:
				output.WriteLine("unknown command: " + words[0] + " (click, down, up, press, release, wait, show, quit)");
				// An unknown command returns early and runs no frame.
				return true;
		}
		// Each handled command except wait and quit is followed by exactly one frame.
		Host.Frame();
		return !Host.QuitRequested;
	}

	/// <summary>A click on the active UI button of that name, unless an input blocker is up.</summary>
	static void Click(string name, TextWriter output)
	{
		Button button = GameObject.Find(name)?.GetComponent<Button>();
		if (button == null) output.WriteLine("no active button " + name);
		else if (GameObject.Find("blockInput") != null) output.WriteLine("input is blocked");
		else if (!button.interactable) output.WriteLine(name + " is not interactable");
		else button.onClick.Invoke();
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + Host.SceneName);
		foreach (GameObject go in Host.SceneObjects().Where(go => go.activeInHierarchy).ToList())
		{
			Text text = go.GetComponent<Text>();
			// Line breaks become " | " so each text prints on one line.
			if (text != null) output.WriteLine(Path(go.transform) + ": " + text.text.Replace("\n", " | "));
		}
	}

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
