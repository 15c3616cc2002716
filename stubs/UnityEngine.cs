// Stand-in for the Unity engine, which cannot be had here: only the members that the game's
// scripts, the start and the tests call. It keeps one scene of GameObjects and runs Awake, Start,
// Update, OnDestroy and coroutines by reflection, one frame per Application.RunFrame call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Copies the whole tree with its components; a field that pointed into the original tree,
		/// or an array of such, points into the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Copy(original as GameObject ?? ((Component)original).gameObject, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
			{
				if (!(pair.Key is Component) || pair.Key is Transform)
				{
					continue;
				}
				for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
					}
				}
			}
			// Only the position is set; the rotation argument is ignored here, whereas Unity
			// applies it.
			copy.transform.position = position;
			foreach (Component c in copy.GetComponentsInChildren<Component>(true))
			{
				// Awake runs here on every copied component, hidden ones too, whereas Unity calls
				// Awake only on objects active in the hierarchy and leaves hidden ones until they
				// are activated.
				c.Call("Awake");
			}
			return (Object)map[original];
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(original.name);
			g.tag = original.tag;
			g.SetActive(original.activeSelf);
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localScale = original.transform.localScale;
			map[original] = g;
			map[original.transform] = g.transform;
			foreach (Component c in original.components)
			{
				map[c] = g.Add(c.GetType(), false);
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, g.transform, map);
			}
			return g;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object[] array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array[i], map), i);
				}
				return copy;
			}
			return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
		}

		public static void Destroy(Object o)
		{
			// Here only whole GameObjects can be destroyed, and at once; Unity also removes single
			// components and defers destruction to the end of the frame.
			GameObject g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			g.transform.parent = null;
			g.destroyed = true;
			GameObject.all.Remove(g);
			foreach (Component c in g.components)
			{
				c.Call("OnDestroy");
			}
		}

		/// <summary>Active objects of the scene, or active components of the type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return GameObject.Active.SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		readonly bool isPrefab;
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;

		/// <summary>A prefab, and all under it, is kept out of the scene: no lifecycle, no Find.</summary>
		public GameObject(string name, bool isPrefab = false)
		{
			this.name = name;
			this.isPrefab = isPrefab;
			transform = (Transform)Add(typeof(Transform), false);
			all.Add(this);
		}

		internal static IEnumerable<GameObject> Active => all.Where(g => g.activeInHierarchy);
		internal bool inScene => !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene);
		public bool activeInHierarchy => activeSelf && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable, and Awake on first
		/// activation.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		internal Component Add(Type type, bool awake)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (type != typeof(Transform))
			{
				components.Add(c);
			}
			// Awake runs on adding, even on a hidden object in the scene, whereas Unity waits
			// until the object is active.
			if (awake && inScene)
			{
				c.Call("Awake");
			}
			return c;
		}

		public Component AddComponent(string type)
		{
			return Add(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type)).First(t => t != null), true);
		}

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T), true); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
			}
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}

		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				c.Call(method, value);
			}
		}

		public static GameObject Find(string name) { return Active.FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return Active.FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Active.Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>Calls the named method, private ones too, when this component has it.</summary>
		internal void Call(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Step())
			{
				Application.coroutines.Add(c);
			}
		}
	}

	class Coroutine
	{
		public MonoBehaviour owner;
		public IEnumerator routine;
		public float wait;

		public bool Step()
		{
			if (owner.gameObject.destroyed || !routine.MoveNext())
			{
				return false;
			}
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => _parent;
			set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
		}

		public Vector3 position
		{
			// Only the parent's offset is applied here; Unity also applies the parent's rotation
			// and scale.
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) { return children[index]; }
		public void Translate(Vector3 translation) { localPosition += translation; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public void Normalize() { this = magnitude > 0 ? this * (1 / magnitude) : zero; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public class Renderer : Component
	{
		Material _material;
		public Material material => _material ?? (_material = new Material());
	}

	public class Material { public Texture mainTexture; }
	public class Texture : Object { }
	public class TextAsset : Object { public string text; }

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		public static string loadedLevelName;
		internal static List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Ends every object of the scene, calling OnDestroy; the host builds the named one.</summary>
		public static void LoadLevel(string name)
		{
			// The scene is emptied at once, prefabs included, whereas Unity finishes the current
			// frame first and keeps objects marked DontDestroyOnLoad.
			foreach (GameObject g in GameObject.all.ToArray())
			{
				if (g.inScene && g.transform.parent == null)
				{
					Object.Destroy(g);
				}
			}
			GameObject.all.Clear();
			coroutines.Clear();
			loadedLevelName = name;
		}

		/// <summary>
		/// One frame of the given seconds: Start once before the first Update of each active
		/// behaviour, then Update, then the coroutines, whose waits count scaled time.
		/// </summary>
		public static void RunFrame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			foreach (GameObject g in GameObject.all.ToArray())
			{
				foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
				{
					if (!g.activeInHierarchy)
					{
						break;
					}
					if (!m.started)
					{
						m.started = true;
						m.Call("Start");
					}
					m.Call("Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if ((c.wait -= Time.deltaTime) <= 0 && !c.Step())
				{
					coroutines.Remove(c);
				}
			}
		}
	}

	public static class Resources
	{
		/// <summary>The file under Resources/ beside the program: a .txt gives a TextAsset, any other a Texture.</summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
			{
				return null;
			}
			return file.EndsWith(".txt") ? new TextAsset { name = path, text = File.ReadAllText(file) } : new Texture { name = path };
		}
	}

	/// <summary>Kept in PlayerPrefs.txt in the current folder, one key=value a line.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
					{
						int i = line.IndexOf('=');
						prefs[line.Substring(0, i)] = line.Substring(i + 1);
					}
				}
				return prefs;
			}
		}

		/// <summary>
		/// Every set rewrites the file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Save() { File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value)); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue; }
		public static string GetString(string key) { return HasKey(key) ? Prefs[key] : ""; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
	}
}
