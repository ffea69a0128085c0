// A plain stand-in for the Unity engine, which can't run here: only the members that src/, example/ and
// tests/ call. No hierarchy, physics, rendering or assets; Engine does the engine's own part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Unity also overloads == so that a destroyed object equals null. Here == compares
		/// references only, so only this conversion sees destruction.
		/// </summary>
		public static implicit operator bool (Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject from = original as GameObject;
			// The clone is always active here, while Unity copies the original's active state. No
			// Awake or OnEnable runs on the copied components.
			GameObject copy = new GameObject (from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in from.components) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			return copy as T;
		}

		public static void Destroy (Object obj) {
			// Only whole objects are queued. In Unity, destroying a component removes that
			// component alone.
			Engine.destroying.Add (obj as GameObject);
		}

		public static Object FindObjectOfType (Type type) {
			return Engine.active ().SelectMany (g => g.components).FirstOrDefault (c => type.IsInstanceOfType (c));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform = new Transform ();
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			Engine.scene.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName) {
			Send (methodName, new object[0]);
		}

		public void SendMessage (string methodName, object value) {
			Send (methodName, new[] { value });
		}

		void Send (string methodName, object[] args) {
			bool received = false;
			foreach (Component c in components.ToList ())
				received |= Engine.Call (c, methodName, args);
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name) {
			return Engine.active ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.active ().Where (g => g.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName) {
			gameObject.SendMessage (methodName);
		}

		public void SendMessage (string methodName, object value) {
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				Engine.coroutines.Add (routine);
		}

		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag ("MainCamera");
				return g == null ? null : g.GetComponent<Camera> ();
			}
		}
	}

	public class Transform : Object
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public class GUISkin : Object { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play () {
			if (!mute)
				Console.WriteLine ("sound: " + clip.name);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, so values last for the process, whereas Unity saves them to disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			object v;
			return prefs.TryGetValue (key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "") {
			object v;
			return prefs.TryGetValue (key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static bool HasKey (string key) {
			return prefs.ContainsKey (key);
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("error: " + message);
		}
	}

	public static class Application
	{
		public static string identifier = "com.example.program";
		public static string companyName = "Example";

		/// <summary>
		/// Prints the address instead of opening it.
		/// </summary>
		public static void OpenURL (string url) {
			Console.WriteLine ("open " + url);
		}

		/// <summary>
		/// Prints instead of closing the application.
		/// </summary>
		public static void Quit () {
			Console.WriteLine ("quit");
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject> ();
		internal static List<IEnumerator> coroutines = new List<IEnumerator> ();
		internal static List<GameObject> destroying = new List<GameObject> ();

		/// <summary>
		/// Empties the scene, runs build, then calls Awake and OnEnable on each behaviour of the active
		/// objects, then Start on each.
		/// </summary>
		public static void LoadScene (Action build) {
			scene.Clear ();
			coroutines.Clear ();
			destroying.Clear ();
			build ();
			foreach (MonoBehaviour b in behaviours ()) {
				Call (b, "Awake");
				Call (b, "OnEnable");
			}
			foreach (MonoBehaviour b in behaviours ())
				Call (b, "Start");
		}

		/// <summary>
		/// Update on each enabled behaviour, each coroutine on to its next yield, then the destroyed
		/// objects leave the scene.
		/// </summary>
		public static void Frame () {
			foreach (MonoBehaviour b in behaviours ())
				if (b.enabled)
					Call (b, "Update");
			foreach (IEnumerator routine in coroutines.ToList ())
				if (!routine.MoveNext ())
					coroutines.Remove (routine);
			foreach (GameObject g in destroying) {
				g.destroyed = true;
				scene.Remove (g);
			}
			destroying.Clear ();
		}

		internal static List<GameObject> active () {
			return scene.Where (g => g.activeSelf).ToList ();
		}

		static List<MonoBehaviour> behaviours () {
			return active ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static bool Call (Component c, string method, params object[] args) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : args);
			return m != null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}

// main_menu_1 imports these and uses nothing from them.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Purchasing.Security { }
namespace DarkArtsStudios.ScreenshotCreator { }
