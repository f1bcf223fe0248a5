// Stand-in for the Unity engine (not Unity's code): time, input, application, screen, log, player
// preferences kept in a file, resources read from disk, coroutine yields and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double clock;
		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float unscaledTime { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	/// <summary>The host holds keys and buttons; "down" is true on the first frame one is held.</summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>(), down = new HashSet<string>();

		public static void SetKey(KeyCode key, bool pressed) { SetButton("key:" + key, pressed); }
		public static void SetButton(string name, bool pressed) { if (pressed) held.Add(name); else held.Remove(name); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains("key:" + key); }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }

		internal static void BeginFrame()
		{
			down.Clear();
			foreach (string name in held) if (!wasHeld.Contains(name)) down.Add(name);
		}
		internal static void EndFrame() { wasHeld.Clear(); wasHeld.UnionWith(held); }
		internal static void Clear() { held.Clear(); wasHeld.Clear(); down.Clear(); }
	}

	public static class Application
	{
		static string dataPath;
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Runner");
				return dataPath;
			}
			set
			{
				dataPath = value;
				Directory.CreateDirectory(value);
				PlayerPrefs.Reload();
			}
		}
		public static void Quit() { Host.QuitRequested = true; }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size, unlike Unity, which reports the current window or screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Preferences kept as JSON in a small file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = System.IO.File.Exists(File)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
						: new Dictionary<string, string>();
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value)
		{
			Values[key] = value;
			// Each set writes the whole file at once, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
		}
		public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Reads files under the Resources folder beside the program: .json/.txt as TextAsset, .wav as AudioClip.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in new[] { ".json", ".txt" })
				if (System.IO.File.Exists(basePath + ext))
					return new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(basePath + ext) };
			if (System.IO.File.Exists(basePath + ".wav"))
				return new AudioClip { name = Path.GetFileName(path), length = WavLength(System.IO.File.ReadAllBytes(basePath + ".wav")) };
			return null;
		}

		/// <summary>Seconds of sound: the data chunk's size over the fmt chunk's byte rate.</summary>
		static float WavLength(byte[] wav)
		{
			int byteRate = 0, dataSize = 0;
			for (int i = 12; i + 8 <= wav.Length;)
			{
				string id = Encoding.ASCII.GetString(wav, i, 4);
				int size = BitConverter.ToInt32(wav, i + 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(wav, i + 16);
				if (id == "data") dataSize = size;
				i += 8 + size + (size & 1);
			}
			return byteRate == 0 ? 0f : (float)dataSize / byteRate;
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so nothing adds the required component, unlike Unity, where adding
		/// the class also adds that component.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
