// Stand-in for the engine's services: input fed by the host, screen, time, storage kept in memory,
// resources read beside the game's assembly, scenes built by the host, the web over HttpClient,
// and the bridge to the Android host stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Events;

namespace UnityEngine
{
	//------------------------------------------------------------------------
	public enum KeyCode { None, Escape, F1 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets what the next frame reads; the one-frame flags clear after it.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static List<Touch> touches = new List<Touch>();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only the left button (0) is ever reported down or up here, while Unity also reports
		/// buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void Clear()
		{
			mouseDown = mouseUp = false;
			keysDown.Clear();
			touches.Clear();
		}
	}

	public static class Screen
	{
		public static float dpi;
		public static int width = 1280, height = 720;
		/// <summary>
		/// The fullscreen flag is ignored, and the new size applies at once.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost when the process ends, unlike Unity, which keeps
		/// them on disk.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/path.txt beside the game's assembly.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only text files load, as a TextAsset. Any other T gives null here, unlike Unity,
			// which loads assets of any type from Resources folders.
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static bool isEditor = false;

		public static AsyncOperation LoadLevelAsync(string name)
		{
			// The scene loads synchronously, and isDone is always true, while Unity loads over
			// later frames.
			SceneManagement.SceneManager.LoadScene(name, SceneManagement.LoadSceneMode.Single);
			return new AsyncOperation();
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get { return true; } }
	}

	//------------------------------------------------------------------------
	public class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	/// <summary>
	/// GET, or POST of a form, over HTTP; a coroutine that yields it resumes when it is done.
	/// </summary>
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task task;
		public string error { get; private set; }
		public string text { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) { task = Load(url, form); }

		async Task Load(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null ? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if(!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch(Exception e)
			{
				error = e.Message;
			}
		}
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// A Java object of the Android host; the host stand-in answers its calls.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>
		/// The call does nothing here, while Unity forwards it to the Java object.
		/// </summary>
		public virtual void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		Type type;
		public AndroidJavaClass(string className) { type = Type.GetType(className, true); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)type.GetMethod(methodName).Invoke(null, args); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		public string name { get; internal set; }
		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
		public override bool Equals(object o) { return o is Scene s && s == this; }
		public override int GetHashCode() { return handle; }
	}

	/// <summary>
	/// No scene files: the host builds a scene's objects in sceneLoaded, and the objects created
	/// while it runs belong to that scene; other new objects belong to the active scene.
	/// </summary>
	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		static List<Scene> scenes = new List<Scene>();
		static Scene active, loading;
		static int handles;

		static SceneManager() { Reset(); }

		internal static Scene SceneForNewObjects { get { return loading.handle != 0 ? loading : active; } }

		internal static void Reset()
		{
			sceneLoaded = null;
			scenes.Clear();
			loading = default(Scene);
			active = new Scene { handle = ++handles, name = "Main" };
			scenes.Add(active);
		}

		public static Scene GetActiveScene() { return active; }

		public static Scene GetSceneByName(string name)
		{
			return scenes.FindLast(s => s.name == name);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// The load finishes within this call, while Unity completes LoadScene in the next
			// frame.
			if(mode == LoadSceneMode.Single)
			{
				foreach(GameObject o in Engine.objects.ToArray())
					Object.Destroy(o);
				scenes.Clear();
			}
			Scene scene = new Scene { handle = ++handles, name = sceneName };
			scenes.Add(scene);
			if(mode == LoadSceneMode.Single) active = scene;
			Scene previous = loading;
			loading = scene;
			try { if(sceneLoaded != null) sceneLoaded(scene, mode); }
			finally { loading = previous; }
		}

		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			foreach(GameObject o in Engine.objects.ToArray())
				if(o.scene == scene) Object.Destroy(o);
			scenes.Remove(scene);
			return new AsyncOperation();
		}
	}
}
