// Stand-in for the Unity engine (not Unity's code): the host side that runs the scripts. It
// builds scenes with the builders the host registers, runs the frame loop (Start, FixedUpdate with
// the physics step, Update, coroutines, timed destroys and animation events, pending destroys,
// pending scene load) and calls the scripts' messages by name, printing what they throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<GameObject> all = new List<GameObject>();
		static List<Component> comps = new List<Component>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building, cloning;
		static string pendingScene;
		static double fixedTime;
		static int frame;

		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; internal set; }

		class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeAt; public int frame; }

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>Loads a scene at once (the first scene); scripts load through Application.LoadLevel.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in all.ToArray())
				if (!go.destroyed && !go.isPrefab && !go.transform.root.gameObject.keep) Kill(go);
			Sweep();
			SceneName = name;
			building = true;
			try { builders[name](); }
			finally { building = false; }
			foreach (Component c in comps.ToArray())
				if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy && !c.gameObject.isPrefab) Wake(c);
			ProcessDestroys();
		}

		/// <summary>Makes a GameObject a prefab asset: outside the scene, cloned by Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go) { go.prefab = true; return go; }

		public static IEnumerable<GameObject> SceneObjects()
		{
			return all.Where(go => !go.destroyed && !go.isPrefab);
		}

		public static void Frame()
		{
			frame++;
			// Each frame advances by the fixed 1/60 s times timeScale, whereas Unity's deltaTime
			// is the measured length of the last frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.clock += Time.deltaTime;
			Time.unscaledTime += FrameTime;
			Input.BeginFrame();
			RunStarts();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Physics2D.Step - 1e-6)
			{
				fixedTime -= Physics2D.Step;
				RunStarts();
				Broadcast("FixedUpdate");
				Physics2D.Simulate();
			}
			Broadcast("Update");
			StepRoutines();
			foreach (var t in timers.Where(t => t.Key <= Time.clock).ToList())
			{
				timers.Remove(t);
				Guard(t.Value);
			}
			ProcessDestroys();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
			Input.EndFrame();
		}

		/// <summary>Runs frames at 60 a second for that many seconds, stopping early on Quit.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime) && !QuitRequested; i++) Frame();
		}

		/// <summary>Destroys every object and clears time, input, timers and the quit flag.</summary>
		public static void Reset()
		{
			foreach (GameObject go in all) Kill(go);
			all = new List<GameObject>();
			comps = new List<Component>();
			destroyQueue.Clear(); routines.Clear(); timers.Clear();
			pendingScene = null; SceneName = null; QuitRequested = false;
			fixedTime = 0; frame = 0;
			Time.clock = 0; Time.unscaledTime = 0; Time.timeScale = 1; Time.deltaTime = 0;
			Input.Clear();
			Physics2D.Clear();
			PlayerPrefs.Reload();
		}

		internal static void RequestLoad(string name) { pendingScene = name; }
		internal static void After(float seconds, Action action) { timers.Add(new KeyValuePair<double, Action>(Time.clock + seconds, action)); }
		internal static void QueueDestroy(Object obj) { destroyQueue.Add(obj); }
		internal static void Register(GameObject go) { all.Add(go); }

		internal static void Added(Component c)
		{
			comps.Add(c);
			if (!building && !cloning && c.gameObject.activeInHierarchy && !c.gameObject.isPrefab) Wake(c);
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			Call(c, "Awake", null);
			if (!c.destroyed) Call(c, "OnEnable", null);
		}

		/// <summary>Sends Awake (the first time) and OnEnable to a hierarchy that has just become active.</summary>
		internal static void Activate(GameObject go)
		{
			if (building || go.isPrefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				if (!c.awoken) Wake(c);
				else Call(c, "OnEnable", null);
			}
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		static bool Live(Component c)
		{
			return !c.destroyed && c.awoken && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled);
		}

		static void RunStarts()
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && !c.started && Live(c))
				{
					c.started = true;
					Call(c, "Start", null);
				}
		}

		static void Broadcast(string message)
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && c.started && Live(c)) Call(c, message, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Advance(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Report(e); return false; }
			if (!more) return false;
			r.frame = frame;
			// Only WaitForSeconds delays a coroutine here. Any other yielded value, including a
			// nested coroutine, resumes it on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			r.resumeAt = r.body.Current is WaitForSeconds w ? Time.clock + w.seconds : 0;
			return true;
		}

		static void StepRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (r.frame == frame || r.resumeAt > Time.clock + 1e-6) continue;
				if (!Advance(r)) routines.Remove(r);
			}
		}

		static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object obj in queue)
				{
					if (obj is GameObject go) Kill(go);
					else if (obj is Component c && !c.destroyed)
					{
						c.destroyed = true;
						c.gameObject.components.Remove(c);
					}
				}
			}
			Sweep();
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parentTransform?.children.Remove(go.transform);
		}

		static void Sweep()
		{
			all.RemoveAll(go => go.destroyed);
			comps.RemoveAll(c => c.destroyed);
		}

		/// <summary>Calls a message by name, public or not, with the argument when it takes one.</summary>
		internal static void Call(Component target, string name, object arg)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e) { Console.Error.WriteLine(e); }

		/// <summary>Deep-clones a GameObject tree; references inside the tree point at the clones.</summary>
		internal static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			cloning = true;
			try
			{
				GameObject root = CloneTree(source, null, map);
				root.name = source.name + "(Clone)";
				// The clone's root is always made active, whereas Unity's Instantiate keeps the
				// source's active state, so an inactive prefab gives an inactive copy.
				root.active = true;
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				return root;
			}
			finally { cloning = false; }
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			Transform t = go.transform, s = src.transform;
			t.localPosition = s.localPosition;
			t.localScale = s.localScale;
			t.eulerAngles = s.eulerAngles;
			if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
			map[src] = go;
			map[s] = t;
			foreach (Component c in src.components.Skip(1))
				map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in s.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every instance field is copied, private ones included, and values that are
					// not Objects, such as lists, are shared by reference. Unity's Instantiate
					// copies only serialized fields and gives each serialized list its own copy.
					if (f.IsNotSerialized) continue;
					object value = f.GetValue(src);
					if (value is Object o && map.TryGetValue(o, out object mapped)) value = mapped;
					else if (value is Object[] array)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] != null && map.TryGetValue(array[i], out object m)) copy.SetValue(m, i);
						value = copy;
					}
					f.SetValue(dst, value);
				}
		}
	}
}
