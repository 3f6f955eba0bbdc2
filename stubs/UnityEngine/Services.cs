// Stand-in for the Unity engine: Application, scene loading, input, screen, log, PlayerPrefs (one file
// under persistentDataPath, which the PERSISTENT_DATA_PATH environment variable points at) and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum KeyCode { None, Space, Escape, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Application
	{
		public static readonly List<string> Log = new List<string>();
		/// <summary>
		/// This stub always reports Android, while Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "kohane-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static readonly List<string> Scenes = new List<string>();
		public static int loadedLevel { get { return Scenes.IndexOf(Engine.ActiveScene); } }
		public static string loadedLevelName { get { return Engine.ActiveScene; } }
		public static void LoadLevel(string name) { LoadLevelAsync(name); }
		public static void LoadLevel(int index) { LoadLevelAsync(Scenes[index]); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { scene = name };
			Engine.RequestLoad(op);
			return op;
		}
		/// <summary>
		/// This stub only logs the link, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Unity saves the rendered screen, while this stub writes the same image every time.
		/// </summary>
		public static void CaptureScreenshot(string fileName)
		{
			var path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(persistentDataPath, fileName);
			// a 1x1 white PNG
			File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
		}
	}

	namespace SceneManagement
	{
		public struct Scene { public string name; }
		public static class SceneManager
		{
			public static AsyncOperation LoadSceneAsync(string name) { return Application.LoadLevelAsync(name); }
			public static void LoadScene(string name) { Application.LoadLevel(name); }
			public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Application.Log.Add(message + ""); }
		/// <summary>
		/// This stub files warnings and errors in the same list as plain messages, with no level,
		/// unlike Unity's separate log types.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input that the host sets: the mouse, its buttons, touches and keys.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool[] mouseButton = new bool[3], mouseButtonDown = new bool[3], mouseButtonUp = new bool[3];
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool GetMouseButton(int b) { return mouseButton[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseButtonDown[b]; }
		public static bool GetMouseButtonUp(int b) { return mouseButtonUp[b]; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		internal static void Reset()
		{
			mousePosition = Vector3.zero; touches.Clear(); keys.Clear();
			mouseButton = new bool[3]; mouseButtonDown = new bool[3]; mouseButtonUp = new bool[3];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// This stub gives a fixed size, while Unity reports the real window.
		/// </summary>
		public static int width { get { return 1136; } }
		public static int height { get { return 640; } }
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Generic Android";
	}

	/// <summary>Key/value store kept as one JSON file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static Dictionary<string, JsonElement> data = new Dictionary<string, JsonElement>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, JsonElement> Data
		{
			get
			{
				var path = FilePath;
				if (loadedFrom != path)
				{
					loadedFrom = path;
					data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
				}
				return data;
			}
		}
		/// <summary>
		/// This stub writes the whole file on every set, while Unity writes on Save or on quit.
		/// </summary>
		static void Set(string key, object v) { Data[key] = JsonSerializer.SerializeToElement(v); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetFloat(string key, float v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def)
		{
			JsonElement e;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : def;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float def)
		{
			JsonElement e;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : def;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def)
		{
			JsonElement e;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : def;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Data from the output's Resources folder; art the project lacks is a blank named placeholder.</summary>
	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		static TextAsset LoadText(string path)
		{
			foreach (var ext in new[] { ".json", ".txt", ".bytes" })
			{
				var file = Path.Combine(Root, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static Object Load(string path)
		{
			return (Object)LoadText(path) ?? Model(path);
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset)) return LoadText(path);
			if (type == typeof(GameObject) || type == typeof(Object)) return Load(path);
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileName(path);
			return o;
		}
		// a sprite sheet: a few blank sprites named as Unity names the slices
		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Enumerable.Range(0, 16).Select(i => { var o = (T)Activator.CreateInstance(typeof(T), true); o.name = Path.GetFileName(path) + "_" + i; return o; }).ToArray();
		}
		static readonly Dictionary<string, GameObject> models = new Dictionary<string, GameObject>();
		// a model prefab: a GameObject with an Animator and a SkinnedMeshRenderer
		static GameObject Model(string path)
		{
			GameObject go;
			if (models.TryGetValue(path, out go)) return go;
			go = new GameObject(Path.GetFileName(path));
			go.AddComponent<Animator>();
			new GameObject("Body").transform.SetParent(go.transform);
			go.transform.GetChild(0).gameObject.AddComponent<SkinnedMeshRenderer>();
			return models[path] = Engine.MakePrefab(go);
		}
	}
}
