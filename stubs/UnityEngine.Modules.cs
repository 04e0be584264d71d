// Stand-in for the Unity engine's modules (UnityEngine, UnityEngine.SceneManagement): PlayerPrefs,
// Input, Debug, Application, scene loading, sphere physics, Animator, audio, particles, camera and
// the editor attributes. Plain versions that remember what the code asks of them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> (StringComparer.Ordinal);
		static string file;

		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }

		public static float GetFloat (string key, float defaultValue = 0f) { return values.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static void SetInt (string key, int value) { Set (key, value); }

		public static void SetFloat (string key, float value) { Set (key, value); }

		public static void DeleteAll ()
		{
			values.Clear ();
			Save ();
		}

		/// <summary>For the host: keeps the values in this file from now on, reading what it holds.</summary>
		public static void UseFile (string path)
		{
			file = path;
			values.Clear ();
			if (!File.Exists (path))
				return;
			foreach (string[] line in File.ReadAllLines (path).Select (l => l.Split ('\t')).Where (l => l.Length == 3))
				values [line [0]] = line [1] == "f" ? float.Parse (line [2], CultureInfo.InvariantCulture) : (object)int.Parse (line [2], CultureInfo.InvariantCulture);
		}

		/// <summary>For the host: every key with its value, in key order.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

		static void Set (string key, object value)
		{
			values [key] = value;
			Save ();
		}

		static void Save ()
		{
			if (file != null)
				File.WriteAllLines (file, values.Select (v => v.Key + "\t" + (v.Value is float ? "f" : "i") + "\t" + string.Format (CultureInfo.InvariantCulture, "{0:R}", v.Value)));
		}
	}

	public static class Input
	{
		static readonly Dictionary<string, int> held = new Dictionary<string, int> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetButton (string buttonName) { return held.ContainsKey (buttonName); }

		/// <summary>True in the first frame that the button is held.</summary>
		public static bool GetButtonDown (string buttonName) { return held.TryGetValue (buttonName, out int frame) && frame == Host.FrameCount; }

		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : 0f; }

		/// <summary>For the host: holds or releases a button from the next frame on.</summary>
		public static void SetButton (string buttonName, bool down)
		{
			if (!down)
				held.Remove (buttonName);
			else if (!held.ContainsKey (buttonName))
				held [buttonName] = Host.FrameCount + 1;
		}

		/// <summary>For the host: sets an axis until it is set again.</summary>
		public static void SetAxis (string axisName, float value) { axes [axisName] = value; }

		internal static void Clear ()
		{
			held.Clear ();
			axes.Clear ();
		}
	}

	public static class Debug
	{
		static string last;

		/// <summary>Prints the message; a line equal to the one before is not printed again.</summary>
		public static void Log (object message)
		{
			string line = message?.ToString () ?? "Null";
			if (line != last)
				Console.WriteLine (line);
			last = line;
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }

		public static void LoadLevel (string name) { SceneManager.LoadScene (name); }

		public static void LoadLevel (int index) { SceneManager.LoadScene (Host.SceneAt (index)); }
	}

	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		internal static readonly HashSet<long> overlaps = new HashSet<long> ();

		static List<Collider> Colliders () { return Host.Active ().SelectMany (g => g.components.OfType<Collider> ()).Where (c => c.enabled).ToList (); }

		/// <summary>The nearest collider that the ray meets within maxDistance; one that holds the origin is ignored.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			double best = maxDistance;
			foreach (Collider c in Colliders ()) {
				Vector3 oc = origin - c.transform.position;
				double along = Vector3.Dot (oc, d), rest = (double)Vector3.Dot (oc, oc) - (double)c.radius * c.radius;
				double disc = along * along - rest;
				if (rest <= 0 || disc < 0)
					continue;
				double t = -along - Math.Sqrt (disc);
				if (t >= 0 && t <= best) {
					best = t;
					hitInfo.distance = (float)t;
					hitInfo.collider = c;
				}
			}
			return !(hitInfo.collider is null);
		}

		/// <summary>Sends OnTriggerEnter to both objects of each pair of colliders that start to overlap.</summary>
		internal static void Triggers ()
		{
			List<Collider> all = Colliders ();
			var now = new HashSet<long> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					if (a.gameObject == b.gameObject || Vector3.Distance (a.transform.position, b.transform.position) > a.radius + b.radius)
						continue;
					long key = Math.Min (a.id, b.id) * (1L << 32) + Math.Max (a.id, b.id);
					now.Add (key);
					if (overlaps.Contains (key))
						continue;
					if (a && b && a.enabled && b.enabled)
						Host.SendAll (a.gameObject, "OnTriggerEnter", b);
					if (a && b && a.enabled && b.enabled)
						Host.SendAll (b.gameObject, "OnTriggerEnter", a);
				}
			overlaps.Clear ();
			overlaps.UnionWith (now);
		}
	}

	public class Animator : Behaviour
	{
		public bool applyRootMotion;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		/// <summary>The state last played.</summary>
		public string state { get; private set; }

		public void Play (string stateName) { state = stateName; }

		public void SetBool (string name, bool value) { bools [name] = value; }

		public bool GetBool (string name) { return bools.TryGetValue (name, out bool v) && v; }
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The clip last played.</summary>
		public AudioClip played { get; private set; }

		public void PlayOneShot (AudioClip clip) { played = clip; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }

		public void Stop () { isPlaying = false; }
	}

	public class Camera : Behaviour { }

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu (string itemName) { }
	}

	[AttributeUsage (AttributeTargets.All)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadScene (string sceneName) { LoadSceneAsync (sceneName); }

		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			var operation = new AsyncOperation ();
			Host.RequestLoad (sceneName, operation);
			return operation;
		}
	}
}
