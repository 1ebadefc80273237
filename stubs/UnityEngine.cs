// Stand-in for the Unity engine: only the members the scripts in src/ call, plus EngineHost, the
// small host side that the start and the tests drive. Nothing is drawn; the log is the output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool dead;

		internal virtual bool Alive { get { return !dead; } }
		static bool Exists (Object o) { return !ReferenceEquals(o, null) && o.Alive; }
		public static implicit operator bool (Object o) { return Exists(o); }
		public static bool operator == (Object a, Object b) { return Exists(a) || Exists(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static Object Instantiate (Object original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// Only a GameObject can be cloned here, the cast failing for anything else, whereas
			// Unity's Instantiate also takes a component and returns the copy's matching
			// component.
			GameObject copy = Copy((GameObject)original, null, copies);
			// References inside the hierarchy point at the copies, as in Unity.
			foreach (MonoBehaviour b in copies.Values.OfType<MonoBehaviour>()) {
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						object value = f.GetValue(b);
						Object[] array = value as Object[];
						if (array != null) {
							array = (Object[])array.Clone();
							for (int i = 0; i < array.Length; i++) {
								if (!ReferenceEquals(array[i], null) && copies.ContainsKey(array[i])) array[i] = copies[array[i]];
							}
							f.SetValue(b, array);
						} else if (value is Object && copies.ContainsKey((Object)value)) {
							f.SetValue(b, copies[(Object)value]);
						}
					}
				}
			}
			return copy;
		}

		/// <summary>
		/// The rotation argument is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(original.name);
			copy.activeSelf = original.activeSelf;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.SetParent(parent);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1)) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				MonoBehaviour b = k as MonoBehaviour;
				// Copied behaviours get Awake only at the next Frame here, while Unity calls Awake
				// and OnEnable inside Instantiate for an active object.
				if (b != null) b.awoken = b.started = false;
				copy.components.Add(k);
				copies[c] = k;
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		public static void Destroy (Object obj, float t = 0) { EngineHost.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Component { return EngineHost.Live<T>().FirstOrDefault(); }
	}

	public class GameObject : Object {
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name = "GameObject") {
			this.name = name;
			AddComponent<Transform>();
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T> () where T : Component {
			return EngineHost.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			// A behaviour never awoken gets nothing here and waits for the next Frame, whereas
			// Unity runs its Awake and OnEnable during SetActive.
			MonoBehaviour[] wasActive = GetComponentsInChildren<MonoBehaviour>();
			activeSelf = value;
			foreach (MonoBehaviour b in value ? GetComponentsInChildren<MonoBehaviour>() : wasActive) {
				if (b.awoken) EngineHost.Send(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool Alive { get { return !dead && !gameObject.dead; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			// World position is the parent's plus the local offset, ignoring parent rotation and
			// scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// The local position stays and the world position moves, unlike Unity's SetParent, which
		/// by default keeps the world position.
		/// </summary>
		public void SetParent (Transform newParent) {
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) { EngineHost.StartCoroutine(this, routine); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		/// <summary>
		/// Gives the first active camera whatever its tag, where Unity gives the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Orthographic only: a screen point maps to the view rectangle around the camera.
		public Ray ScreenPointToRay (Vector3 point) {
			Vector3 c = transform.position;
			Vector3 origin = new Vector3(c.x + (point.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (point.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z);
			return new Ray(origin, new Vector3(0, 0, 1));
		}

		public Vector3 WorldToViewportPoint (Vector3 point) {
			Vector3 c = transform.position;
			return new Vector3((point.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (point.y - c.y) / (2 * orthographicSize) + 0.5f, point.z - c.z);
		}
	}

	// A struct, so that each copied Renderer has its own material.
	public struct Material {
		public Texture mainTexture;
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material { color = new Color(1, 1, 1, 1) };
	}

	// A box: the object's position plus or minus half its scale.
	public class Collider : Component { }

	public class GUIText : Component {
		public string text;
		public int fontSize;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class GUITexture : Component {
		public Color color;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class TextAsset : Object {
		public string text;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct Touch {
		public Vector2 position;
	}

	public enum TextAnchor { MiddleRight }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class HideInInspector : Attribute { }

	public static class Physics {
		// Looks along +z from the ray's origin and hits the nearest collider whose box holds it.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in EngineHost.Live<Collider>()) {
				Vector3 p = c.transform.position, s = c.transform.localScale;
				float distance = p.z - ray.origin.z;
				if (Math.Abs(ray.origin.x - p.x) <= s.x / 2 && Math.Abs(ray.origin.y - p.y) <= s.y / 2 && distance >= 0 && distance < nearest) {
					nearest = distance;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input {
		internal static Vector2? touch;
		/// <summary>
		/// At most one touch exists here and GetTouch ignores its index, while Unity counts every
		/// finger on the screen.
		/// </summary>
		public static int touchCount { get { return touch == null ? 0 : 1; } }
		public static Touch GetTouch (int index) { return new Touch { position = touch.Value }; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && touch != null; }
	}

	public static class GUI {
		// Nothing is drawn; a touch this frame inside the rect clicks it. GUI y runs down from the top.
		public static bool Button (Rect position, Texture image) { return Clicked(position); }
		public static bool Button (Rect position, string text) { return Clicked(position); }
		static bool Clicked (Rect r) { return Input.touch != null && r.Contains(new Vector2(Input.touch.Value.x, Screen.height - Input.touch.Value.y)); }
	}

	public static class Screen {
		public static int width = 1080, height = 1920;
	}

	public static class Time {
		/// <summary>
		/// Time advances a fixed 0.02 s per Frame, not with the clock: 50 frames make one second.
		/// </summary>
		public static float time { get { return EngineHost.frame * EngineHost.step; } }
		public static float deltaTime { get { return EngineHost.step; } }
	}

	public static class Debug {
		public static void Log (object message) { EngineHost.Write(message); }
		public static void LogWarning (object message) { EngineHost.Write("Warning: " + message); }
		public static void LogError (object message) { EngineHost.Write("Error: " + message); }
		public static void LogException (Exception e) { EngineHost.Write("Exception: " + e); }
	}

	public static class Application {
		public static string dataPath;
		public static string loadedLevelName = "";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel (string name) { EngineHost.nextScene = name; }
		public static void OpenURL (string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Resources {
		// Prefabs the host registered, else a text asset under dataPath/Resources.
		public static Object Load (string path) {
			GameObject prefab;
			if (EngineHost.prefabs.TryGetValue(path, out prefab)) return prefab;
			foreach (string ext in new[] { ".xml", ".txt" }) {
				string file = Path.Combine(Application.dataPath, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string>();
					if (File.Exists(EngineHost.PrefsFile)) {
						foreach (string line in File.ReadAllLines(EngineHost.PrefsFile)) prefs[line.Split('\t')[0]] = line.Split('\t')[1];
					}
				}
				return prefs;
			}
		}

		internal static void Reload () { prefs = null; }
		public static bool HasKey (string key) { return Prefs.ContainsKey(key); }
		public static string GetString (string key, string defaultValue = "") { return HasKey(key) ? Prefs[key] : defaultValue; }
		public static void SetInt (string key, int value) { SetString(key, value.ToString()); }

		/// <summary>
		/// Every write goes to the tab-separated file at once, where Unity writes to disk only on
		/// PlayerPrefs.Save or on quitting.
		/// </summary>
		public static void SetString (string key, string value) {
			Prefs[key] = value;
			if (EngineHost.PrefsFile != null) File.WriteAllLines(EngineHost.PrefsFile, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Downloads at once, while the coroutine that yields it waits one frame.
	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		byte[] bytes;
		public string error;

		public WWW (string url) {
			try {
				Uri uri = new Uri(url);
				bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).Result;
			} catch (Exception e) {
				error = (e.InnerException ?? e).Message;
			}
			Debug.Log("WWW " + url + " : " + (error ?? "ok"));
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Any download gives an empty Texture2D named by its byte count, the bytes undecoded,
		/// where Unity decodes them into an image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D { name = "downloaded " + bytes.Length + " bytes" }; } }
	}

	/// <summary>
	/// The host's side: frames at a fixed step, Unity's messages, coroutines, scenes by name,
	/// prefabs by Resources path, touches and pause.
	/// </summary>
	public static class EngineHost {
		public static float step = 0.02f;
		public static string PrefsFile;
		public static readonly List<string> Log = new List<string>();
		internal static int frame;
		internal static string nextScene;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		public static void Reset (string dataPath, string prefsFile) {
			frame = 0;
			nextScene = null;
			foreach (GameObject go in objects) go.dead = true;
			objects.Clear();
			doomed.Clear();
			prefabs.Clear();
			scenes.Clear();
			routines.Clear();
			Log.Clear();
			Input.touch = null;
			Application.dataPath = dataPath;
			Application.loadedLevelName = "";
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PrefsFile = prefsFile;
			PlayerPrefs.Reload();
		}

		public static void Scene (string name, Action build) { scenes[name] = build; }

		// The hierarchy leaves the scene and waits in Resources under that path.
		public static void Prefab (string path, GameObject root) {
			objects.RemoveAll(g => Tree(root).Contains(g));
			prefabs[path] = root;
		}

		public static void LoadScene (string name) {
			Application.LoadLevel(name);
			EndFrame();
		}

		// The touch is on the screen for the next frame.
		public static void Touch (float x, float y) { Input.touch = new Vector2(x, y); }

		public static void Pause (bool paused) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnApplicationPause", paused);
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame();
		}

		public static void Frame () {
			frame++;
			// Awake and OnEnable come at the first Frame after a behaviour appears, not when its
			// object is created or loaded as in Unity.
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken)) {
				b.awoken = true;
				Send(b, "Awake");
				Send(b, "OnEnable");
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.awoken && !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started)) {
				if (b && b.gameObject.activeInHierarchy) Send(b, "Update");
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && Time.time + step / 2 >= r.until) Resume(r);
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started)) {
				// OnGUI runs once per frame here; Unity calls it for each GUI event, several times
				// a frame.
				if (b && b.gameObject.activeInHierarchy) Send(b, "OnGUI");
			}
			Input.touch = null;
			EndFrame();
		}

		static void EndFrame () {
			foreach (KeyValuePair<Object, float> d in doomed.ToArray()) {
				if (d.Value <= Time.time + step / 2) {
					doomed.Remove(d);
					Kill(d.Key);
				}
			}
			if (nextScene == null) return;
			string name = nextScene;
			nextScene = null;
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && !go.kept) Kill(go);
			}
			Application.loadedLevelName = name;
			scenes[name]();
		}

		static void Kill (Object obj) {
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnDisable");
				foreach (GameObject g in Tree(go)) {
					g.dead = true;
					objects.Remove(g);
				}
				go.transform.SetParent(null);
			} else if (c != null && c.gameObject.components.Remove(c)) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
			}
			obj.dead = true;
		}

		internal static IEnumerable<GameObject> Tree (GameObject root) {
			return new[] { root }.Concat(root.transform.children.SelectMany(t => Tree(t.gameObject)));
		}

		internal static IEnumerable<T> Live<T> () where T : Component {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Resume(r);
		}

		static void Resume (Routine r) {
			try {
				if (!r.body.MoveNext()) {
					routines.Remove(r);
					return;
				}
			} catch (Exception e) {
				Debug.LogException(e);
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
		}

		// Unity's messages are found by name on the class and its bases, private ones too.
		internal static void Send (MonoBehaviour b, string message, params object[] args) {
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				try {
					m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
				}
				return;
			}
		}

		internal static void Write (object message) {
			Log.Add(message + "");
			Console.WriteLine("[" + Time.time.ToString("0.00") + "] " + message);
		}
	}
}

namespace UnityEngine.UI {
	// Present for the scripts' using lines; they use nothing from it.
	class Placeholder { }
}
