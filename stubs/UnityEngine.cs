// Stand-in for the Unity engine, which no registry serves: only the types and members that the
// game's scripts, the other stand-ins and the host example call. Scenes, frames, the life cycle
// and coroutines run for real; what a player would see or hear is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Object, this one has no overloaded ==, so a destroyed object still compares
	/// unequal to null. Its ToString also gives the bare name, where Unity appends the type in
	/// brackets.
	/// </summary>
	public class Object
	{
		public string name;

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Copies only the components on the source's own object, shallowly and without its
		/// children, whereas Unity's Instantiate clones the whole hierarchy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
		{
			GameObject source = original.gameObject, clone = new GameObject (source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component component in source.components.Skip (1)) {
				Component copy = (Component)component.MemberwiseClone ();
				copy.gameObject = clone;
				clone.components.Add (copy);
			}
			return (T)clone.components [source.components.IndexOf (original)];
		}

		/// <summary>
		/// The cast makes this stub throw for anything but a GameObject, whereas Unity also
		/// destroys a single component or an asset.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.destroys.Add (((GameObject)obj, Engine.now + t));
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType (typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			activeSelf = true;
			Engine.objects.Add (this);
			transform = (Transform)AddComponent (components.Contains (typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in components.Where (t => t != typeof(RectTransform))) {
				AddComponent (type);
			}
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value != activeSelf && !Engine.building) {
				Console.WriteLine (name + (value ? " shown" : " hidden"));
			}
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		/// <summary>
		/// Awake runs at the engine's next pass, not inside AddComponent as Unity does for an
		/// active object.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.name = name;
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Gives null both for a tag that no active object carries and for an undefined tag, where
		/// Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// Compares the strings only, while Unity throws when the tag is not defined.
		/// </summary>
		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add (r);
			Engine.Step (r);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children [index];
		}

		public void SetParent(Transform p)
		{
			if (parent != null) {
				parent.children.Remove (this);
			}
			parent = p;
			if (p != null) {
				p.children.Add (this);
			}
		}
	}

	public class RectTransform : Transform { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color (0f, 0f, 0f); } }
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute;

		/// <summary>
		/// Prints regardless of mute or volume, and even when there is no clip, cases in which
		/// Unity makes no sound.
		/// </summary>
		public void Play()
		{
			Console.WriteLine ("Playing " + clip);
		}
	}

	public class Animator : Behaviour { }

	public class Collider : Component { }

	public struct Particle
	{
		public Vector3 position;
		public float energy;
	}

	public class ParticleEmitter : Component
	{
		Particle[] stored = new Particle[0];
		public float maxEnergy;
		public int particleCount { get { return stored.Length; } }

		// Hands out a copy: changes take effect only once the array is assigned back.
		public Particle[] particles {
			get { return (Particle[])stored.Clone (); }
			set { stored = (Particle[])value.Clone (); }
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range(int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and Save does nothing, so nothing outlasts the process,
		/// whereas Unity keeps them on disk.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			values [key] = value;
		}

		public static void Save() { }

		public static void DeleteAll()
		{
			values.Clear ();
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool allowSceneActivation = true;
		internal string scene;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Console.WriteLine ("Playing movie " + path);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine ("Opening " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine (message);
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static List<KeyCode> pressed = new List<KeyCode> (), down = new List<KeyCode> ();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains (key);
		}
	}

	public class SerializeField : Attribute { }

	public class HideInInspector : Attribute { }

	// The host's side: the scenes it registers, the frames it runs and the keys it presses.
	public static class Engine
	{
		const float step = 1f / 30f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<(GameObject target, double at)> destroys = new List<(GameObject, double)> ();
		internal static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour> (), started = new HashSet<MonoBehaviour> ();
		internal static AsyncOperation pending;
		internal static double now;
		internal static int frame;
		internal static bool building;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public int frame;
		}

		public static void Load(string scene)
		{
			objects.Clear ();
			routines.Clear ();
			destroys.Clear ();
			awoken.Clear ();
			started.Clear ();
			pending = null;
			building = true;
			scenes [scene] ();
			building = false;
			Console.WriteLine ("Scene " + scene + " loaded");
			Pass ("Awake", b => awoken.Add (b));
		}

		public static void Press(KeyCode key)
		{
			Input.pressed.Add (key);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < seconds / step; i++) {
				Frame ();
			}
		}

		public static void Frame()
		{
			frame++;
			now += step * Time.timeScale;
			Input.down = Input.pressed;
			Input.pressed = new List<KeyCode> ();
			Pass ("Awake", b => awoken.Add (b));
			Pass ("Start", b => b.enabled && started.Add (b));
			Pass ("Update", b => b.enabled && started.Contains (b));
			foreach (Routine r in routines.ToList ()) {
				if (!objects.Contains (r.owner.gameObject) || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
				} else if (r.frame < frame && now >= r.wake) {
					Step (r);
				}
			}
			Pass ("LateUpdate", b => b.enabled && started.Contains (b));
			foreach (var d in destroys.Where (d => now >= d.at).ToList ()) {
				destroys.Remove (d);
				d.target.transform.SetParent (null);
				Remove (d.target);
			}
			AsyncOperation operation = pending;
			if (operation != null && operation.allowSceneActivation && operation.progress >= 0.9f) {
				Load (operation.scene);
				operation.progress = 1f;
			} else if (operation != null && frame > operation.frame) {
				operation.progress = 0.9f;
			}
		}

		internal static void Step(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
			} else {
				WaitForSeconds wait = r.body.Current as WaitForSeconds;
				r.wake = now + (wait == null ? 0f : wait.seconds);
			}
		}

		static void Remove(GameObject o)
		{
			objects.Remove (o);
			foreach (Transform child in o.transform.children) {
				Remove (child.gameObject);
			}
		}

		static void Pass(string method, Func<MonoBehaviour, bool> when)
		{
			foreach (MonoBehaviour b in objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ()) {
				if (objects.Contains (b.gameObject) && b.gameObject.activeInHierarchy && when (b)) {
					b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, null);
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Engine.pending = new AsyncOperation { scene = sceneName, frame = Engine.frame };
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
