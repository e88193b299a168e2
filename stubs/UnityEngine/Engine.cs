// Stand-in for the Unity player loop: the scene graph, Awake/Start/Update, coroutines on game time,
// deferred Destroy, scene loads through builders the host registers, prefabs, key presses and the
// log. A host (example/) drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal float resumeAt;
		internal int frame;
	}

	public static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
		static string pendingScene;
		static int frameCount;

		/// <summary>Every line Debug.Log wrote, and every exception a script threw.</summary>
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static Action<string> LogWriter = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		public static string ActiveScene { get; private set; }

		/// <summary>A fresh player: no objects, time 0, PlayerPrefs read again from persistentDataPath.</summary>
		public static void Reset()
		{
			foreach (Transform root in roots.ToArray()) DestroyNow(root.gameObject);
			coroutines.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			prefabs.Clear();
			keysDown.Clear();
			keysNextFrame.Clear();
			PlayerPrefs.loadedFrom = null;
			Log.Clear();
			Errors.Clear();
			pendingScene = null;
			ActiveScene = null;
			QuitRequested = false;
			Time.time = 0f;
			frameCount = 0;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			prefabs[path] = new GameObject(path, false) { prefabFactory = build };
		}

		internal static GameObject Prefab(string path)
		{
			GameObject prefab;
			return prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}

		/// <summary>Objects in scene order (depth first, siblings in order).</summary>
		public static List<GameObject> Objects(bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (Transform root in roots.ToArray()) Collect(root, activeOnly, list);
			return list;
		}

		static void Collect(Transform t, bool activeOnly, List<GameObject> list)
		{
			if (t.destroyed || (activeOnly && !t.gameObject.activeSelf)) return;
			list.Add(t.gameObject);
			foreach (Transform child in t.children.ToArray()) Collect(child, activeOnly, list);
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			LogWriter?.Invoke(line);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(go.transform, true, list);
			foreach (GameObject child in list)
				foreach (Component c in child.components.ToArray())
					if (c is MonoBehaviour mb && child.activeInHierarchy) Awake(mb);
		}

		/// <summary>Calls a Unity message (Awake, Start, Update, OnApplicationPause) if the script has it.</summary>
		static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			Type[] types = args.Length == 0 ? Type.EmptyTypes : new[] { typeof(bool) };
			MethodInfo method = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			if (method == null) return;
			Guard(() =>
			{
				object result = method.Invoke(mb, args);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			});
		}

		/// <summary>Like Unity, an exception in a script is logged and the frame goes on.</summary>
		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Errors.Add(inner.ToString());
				Write("Exception: " + inner.GetType().Name + ": " + inner.Message + inner.StackTrace);
			}
		}

		/// <summary>
		/// Unlike Unity, which can clone any Object, this stub instantiates only prefabs registered
		/// through RegisterPrefab. It throws NotSupportedException for anything else. A registered
		/// prefab gets a new tree built by its factory rather than a copy of an existing object.
		/// </summary>
		internal static Object Instantiate(Object original)
		{
			GameObject prefab = original as GameObject;
			if (prefab == null || prefab.prefabFactory == null)
				throw new NotSupportedException("Only registered prefabs can be instantiated");
			return prefab.prefabFactory();
		}

		internal static void Destroy(Object obj)
		{
			// Unity also destroys components and assets passed to Destroy, but this stub queues
			// only GameObjects and ignores any other Object.
			if (obj is GameObject go) destroyQueue.Add(go);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Write("Coroutine couldn't be started because " + owner.name + " is inactive");
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Like Unity, deactivating an object stops the coroutines of its scripts.</summary>
		internal static void StopInactiveCoroutines()
		{
			coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
		}

		static void Step(Coroutine co)
		{
			if (!co.owner || !co.owner.gameObject.activeInHierarchy)
			{
				coroutines.Remove(co);
				return;
			}
			co.frame = frameCount;
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			if (!more)
			{
				coroutines.Remove(co);
				return;
			}
			co.waiting = co.routine.Current;
			if (co.waiting is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		public static void PressKey(KeyCode key) { keysNextFrame.Add(key); }

		/// <summary>The app goes to the background and comes back.</summary>
		public static void Pause()
		{
			foreach (bool paused in new[] { true, false })
				foreach (MonoBehaviour mb in Behaviours()) Send(mb, "OnApplicationPause", paused);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects(true))
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static bool Live(MonoBehaviour mb) { return mb && mb.gameObject.activeInHierarchy; }

		/// <summary>One frame of dt seconds: Start, Update, coroutines, end of frame, destroys, scene load.</summary>
		public static void Frame(float dt)
		{
			frameCount++;
			Time.time += dt;
			keysDown.Clear();
			keysDown.UnionWith(keysNextFrame);
			keysNextFrame.Clear();

			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (!mb.started && Live(mb))
				{
					mb.started = true;
					Send(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && Live(mb)) Send(mb, "Update");

			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.frame >= frameCount || co.waiting is WaitForEndOfFrame) continue;
				if (co.waiting is WaitForSeconds && Time.time < co.resumeAt) continue;
				if (coroutines.Contains(co)) Step(co);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (co.waiting is WaitForEndOfFrame && co.frame <= frameCount && coroutines.Contains(co)) Step(co);

			foreach (GameObject go in destroyQueue.ToArray()) DestroyNow(go);
			destroyQueue.Clear();

			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				foreach (Transform root in roots.ToArray())
					if (!root.gameObject.persistent) DestroyNow(root.gameObject);
				ActiveScene = scene;
				Guard(scenes[scene]);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, false, tree);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			else roots.Remove(go.transform);
			coroutines.RemoveAll(co => co.owner.destroyed);
		}

		internal static void LoadScene(string name)
		{
			// Unity logs an error for a scene it cannot load, but this stub throws
			// ArgumentException for a scene name that was never registered.
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			pendingScene = name;
		}
	}
}
