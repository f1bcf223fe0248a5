using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, a fresh save folder and a fixed seed, with the example's
/// scenes registered, and plays through the example's typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.Reset();
		Application.persistentDataPath = saveFolder;
		UnityEngine.Random.InitState(7);
		Scenes.Register();
	}

	public void Dispose()
	{
		Host.Reset();
		Directory.Delete(saveFolder, true);
	}

	/// <summary>Loads a scene as the program's first and runs its first frame.</summary>
	protected static void Start(string scene = "MainMenu")
	{
		Host.LoadScene(scene);
		Host.Frame();
	}

	/// <summary>Quits and starts again on the same save folder.</summary>
	protected void Restart(string scene = "MainMenu")
	{
		Host.Reset();
		Application.persistentDataPath = saveFolder;
		Start(scene);
	}

	protected static string Play(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands) Commands.Run(command, output);
		return output.ToString();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string TextOf(string name) { return Find(name).GetComponentInChildren<Text>().text; }
	protected static GameControl Save { get { return GameControl._instance; } }
}
