// Stand-in for the engine's object model and frame loop: it runs the game's scripts as the engine
// would (messages by name, activation, coroutines, invokes), and nothing more. Not an engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	//------------------------------------------------------------------------
	/// <summary>
	/// Host side: the example or a test runs frames, queues the Android host's messages and resets.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<Action> messages = new List<Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int frameCount;

		public static void Reset()
		{
			foreach(GameObject o in objects.ToArray())
				Object.Destroy(o);
			objects.Clear(); routines.Clear(); invokes.Clear(); messages.Clear();
			frameCount = 0; Time.time = Time.deltaTime = 0;
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Application.isPlaying = true; Application.isEditor = false;
			Screen.dpi = 0; Screen.width = 1280; Screen.height = 720;
			QualitySettings.SetQualityLevel(3);
			SceneManager.Reset();
			com.dalbetra.unitygame.MainActivity.Reset();
			Umeng.Analytics.calls.Clear();
		}

		/// <summary>
		/// The Android host's UnitySendMessage: delivered at the start of the next frame.
		/// </summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			messages.Add(() => {
				GameObject o = GameObject.Find(objectName);
				if(o != null) o.SendMessage(methodName, message);
			});
		}

		public static void Frame(float deltaTime = 1 / 30f)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Action[] pending = messages.ToArray();
			messages.Clear();
			foreach(Action m in pending) Guard(m);
			ForEachRunning(b => { if(!b.started) { b.started = true; Send(b, "Start"); } });
			ForEachRunning(b => { if(b.started) Send(b, "Update"); });
			foreach(Routine r in routines.ToArray())
				if(!r.Step()) routines.Remove(r);
			foreach(Invocation i in invokes.ToArray())
				if(i.time <= Time.time && invokes.Remove(i) && i.owner != null) Guard(() => i.method.Invoke(i.owner, null));
			ForEachRunning(b => { if(b.started) Send(b, "LateUpdate"); });
			Input.Clear();
		}

		static void ForEachRunning(Action<Behaviour> action)
		{
			foreach(GameObject o in objects.ToArray())
				foreach(Component c in o.components.ToArray())
					if(c is Behaviour b && b.running) action(b);
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Finds a message by name on the class and its base classes, private ones too.
		/// </summary>
		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + parameters;
			MethodInfo found;
			if(methods.TryGetValue(key, out found)) return found;
			for(Type t = type; t != null && found == null; t = t.BaseType)
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			return methods[key] = found;
		}

		internal static void Send(Component c, string name, object argument = null)
		{
			MethodInfo m = Find(c.GetType(), name, 0);
			object[] args = null;
			if(m == null && argument != null)
			{
				m = Find(c.GetType(), name, 1);
				args = new[] { argument };
			}
			if(m != null) Guard(() => m.Invoke(c, args));
		}

		/// <summary>
		/// As in the engine, a script's exception is logged and the frame goes on.
		/// </summary>
		static void Guard(Action action)
		{
			try { action(); }
			catch(Exception e)
			{
				if(e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Console.Error.WriteLine("Exception: " + e);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, frame = frameCount };
			r.stack.Push(routine);
			if(r.Step(true)) routines.Add(r);
		}

		internal static void Invoke(MonoBehaviour owner, string name, float time)
		{
			invokes.Add(new Invocation { owner = owner, method = Find(owner.GetType(), name, 0), time = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner));
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public MethodInfo method;
			public float time;
		}

		//------------------------------------------------------------------------
		class Routine
		{
			public MonoBehaviour owner;
			public int frame;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			object waiting;

			public bool Step(bool first = false)
			{
				if(owner == null || !owner.gameObject.activeInHierarchy) return false;
				if(!first && frame == frameCount) return true;
				if(waiting is WWW www && !www.isDone) return true;
				while(stack.Count > 0)
				{
					IEnumerator top = stack.Peek();
					bool next = false;
					try { next = top.MoveNext(); }
					catch(Exception e) { Console.Error.WriteLine("Exception: " + e); return false; }
					if(!next) { stack.Pop(); continue; }
					if(top.Current is IEnumerator inner) { stack.Push(inner); continue; }
					// Any yielded value other than a nested IEnumerator or an unfinished WWW
					// resumes on the next frame, unlike Unity, where yield instructions such as
					// WaitForSeconds set their own delay.
					waiting = top.Current;
					return true;
				}
				return false;
			}
		}
	}

	//------------------------------------------------------------------------
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destruction is immediate here, with OnDisable and OnDestroy sent during the call; Unity
		/// defers it to the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if(o is GameObject g) g.Destroy();
			else if(o is Component c) c.Destroy();
			else if((object)o != null) o.destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach(GameObject o in Engine.objects)
				if(o.activeInHierarchy && o.GetComponent<T>() is T found) return found;
			return null;
		}

		/// <summary>
		/// Only the name is returned, while Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	//------------------------------------------------------------------------
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public Scene scene { get; internal set; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			scene = SceneManager.SceneForNewObjects;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Sync();
		}

		/// <summary>
		/// Brings the messages of this object and its children in line with their activation:
		/// Awake at the first activation, OnEnable / OnDisable on each change.
		/// </summary>
		internal void Sync()
		{
			foreach(Component c in components.ToArray())
				if(c is Behaviour b) b.Sync();
			foreach(Transform child in transform.children.ToArray())
				child.gameObject.Sync();
		}

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if(c is Behaviour b) b.Sync();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in components)
				if(c is T found) return found;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach(Component c in components)
				if(c is T t) found.Add(t);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach(Transform child in transform.children)
				if(child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>
		/// A method name with no receiver is silently ignored here, while Unity's default options
		/// log an error for it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach(Component c in components.ToArray())
				if(c is MonoBehaviour) Engine.Send(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			foreach(GameObject o in Engine.objects)
				if(o.name == name && o.activeInHierarchy) return o;
			return null;
		}

		internal void Destroy()
		{
			if(destroyed) return;
			foreach(Transform child in transform.children.ToArray())
				child.gameObject.Destroy();
			active = false;
			Sync();
			foreach(Component c in components.ToArray())
				c.Destroy();
			destroyed = true;
			transform.SetParent(null, false);
			Engine.objects.Remove(this);
		}
	}

	//------------------------------------------------------------------------
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		internal virtual void Destroy()
		{
			if(destroyed) return;
			if(this is Behaviour b)
			{
				b.enabled = false;
				if(b.awoken) Engine.Send(this, "OnDestroy");
			}
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	//------------------------------------------------------------------------
	public class Behaviour : Component
	{
		bool enabledValue = true;
		internal bool awoken, running, started;

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; if(gameObject != null) Sync(); }
		}

		public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }

		internal void Sync()
		{
			if(destroyed) return;
			if(!awoken && gameObject.activeInHierarchy)
			{
				awoken = true;
				Engine.Send(this, "Awake");
			}
			bool run = isActiveAndEnabled && !destroyed;
			if(run != running)
			{
				running = run;
				Engine.Send(this, run ? "OnEnable" : "OnDisable");
			}
		}
	}

	//------------------------------------------------------------------------
	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// The returned handle is not tied to the routine. The routine ends only when it finishes,
		/// when its object is deactivated or when its owner is destroyed.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
			return new Coroutine();
		}

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
		public void CancelInvoke() { Engine.CancelInvoke(this); }
		public static void print(object message) { Debug.Log(message); }
	}
}
