// Stand-in for the Unity engine (not Unity's code): camera and frustum test, renderers and
// materials, animator with host-set animation events, particles and audio timing. Nothing is drawn
// or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return Host.SceneObjects().Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public static class GeometryUtility
	{
		/// <summary>Left, right, bottom, top, near and far planes of a camera looking along +z.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Vector3 p = camera.transform.position;
			float th = (float)Math.Tan(camera.fieldOfView * Math.PI / 360.0), tw = th * camera.aspect;
			Func<Vector3, Vector3> unit = v => v / v.magnitude;
			return new[]
			{
				new Plane(unit(new Vector3(1, 0, tw)), p), new Plane(unit(new Vector3(-1, 0, tw)), p),
				new Plane(unit(new Vector3(0, 1, th)), p), new Plane(unit(new Vector3(0, -1, th)), p),
				new Plane(new Vector3(0, 0, 1), p + new Vector3(0, 0, camera.nearClipPlane)),
				new Plane(new Vector3(0, 0, -1), p + new Vector3(0, 0, camera.farClipPlane)),
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane plane in planes)
			{
				Vector3 n = plane.normal, e = bounds.extents;
				Vector3 far = bounds.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
				if (Vector3.Dot(n, far) + plane.distance < 0) return false;
			}
			return true;
		}
	}

	public class Material : Object
	{
		[NonSerialized] readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		public Material(string name) { this.name = name; }
		public void SetVector(string propertyName, Vector4 value) { vectors[propertyName] = value; }
		public Vector4 GetVector(string propertyName) { return vectors.TryGetValue(propertyName, out Vector4 v) ? v : new Vector4(); }
	}

	/// <summary>A blank placeholder.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>Bounds are the transform's position with a host-set size.</summary>
	public class Renderer : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Material sharedMaterial;
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class MeshRenderer : Renderer { }

	public struct AnimatorStateInfo
	{
		public int fullPathHash;
	}

	public class AnimationEvent { }

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>Host side: every trigger set, in order.</summary>
		[NonSerialized] public readonly List<string> triggers = new List<string>();
		/// <summary>Host side: the current state's full path, such as "Base Layer.fast_run".</summary>
		public string state = "";
		List<(string trigger, float delay, string message)> events = new List<(string, float, string)>();

		/// <summary>Host side: after the trigger is set and the delay has passed, SendMessage(message, new AnimationEvent()).</summary>
		public void AddEvent(string trigger, float delay, string message) { events.Add((trigger, delay, message)); }

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetTrigger(string name)
		{
			triggers.Add(name);
			foreach (var e in events.Where(e => e.trigger == name))
				Host.After(e.delay, () => { if (gameObject != null) gameObject.SendMessage(e.message, new AnimationEvent()); });
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { fullPathHash = StringToHash(state) };
		}

		/// <summary>FNV-1a over the name's characters.</summary>
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name) hash = (hash ^ c) * 16777619;
			return (int)hash;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool enableEmission = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Plays for the clip's length in unscaled time, or until Stop when looping.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length); } }
		public void Play() { playing = true; startedAt = Time.unscaledTime; }
		public void Stop() { playing = false; }
	}
}
