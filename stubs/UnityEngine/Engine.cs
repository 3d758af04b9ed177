// Stand-in for the Unity engine: the frame loop, lifecycle, coroutines, messages and the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's part: what the player and the tests use to run the engine.</summary>
	public static class Host
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static TextWriter Console = System.Console.Out;
		public static bool QuitRequested { get; internal set; }
		public static string SceneName { get; internal set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys every object, then builds the scene and wakes it (OnValidate, Awake; Start comes with the next frame).</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject g in Engine.objects.ToList()) Engine.DestroyNow(g);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.pendingDestroy.Clear();
			SceneName = name;
			Engine.building = true;
			try { scenes[name](); }
			finally { Engine.building = false; }
			List<MonoBehaviour> all = Engine.objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			// OnValidate runs on each scene load here, while Unity calls it only in the editor.
			foreach (MonoBehaviour mb in all) Engine.Call(mb, "OnValidate");
			foreach (MonoBehaviour mb in all) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Engine.Awake(mb);
		}

		/// <summary>Resets time, input and objects (for a new run).</summary>
		public static void Reset()
		{
			foreach (GameObject g in Engine.objects.ToList()) Engine.DestroyNow(g);
			Engine.objects.Clear(); Engine.coroutines.Clear(); Engine.pendingDestroy.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0; Engine.pendingLoad = null;
			Input.mousePosition = Vector3.zero; Input.mouseDown = false; Input.keysDown.Clear();
			QuitRequested = false; Application.targetFrameRate = -1; Random.InitState(0);
		}

		public static void Frame(float dt) { Engine.Frame(dt); }
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / dt));
			for (int i = 0; i < n && !QuitRequested; i++) Engine.Frame(dt);
		}
		public static void SetMouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; }
		/// <summary>The left button goes down during the next frame.</summary>
		public static void PressMouse() { Input.mouseDown = true; }
		/// <summary>Key k goes down during the next frame.</summary>
		public static void PressKey(string k) { Input.keysDown.Add(k); }
		public static IEnumerable<GameObject> Objects { get { return Engine.objects.Where(g => !g.destroyed); } }
		public static GameObject Find(string name) { return Objects.FirstOrDefault(g => g.name == name); }
		internal static void Print(string text) { Console.WriteLine("[" + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "] " + text); }
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static bool building;
		internal static AsyncOperation pendingLoad;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name)
		{
			if (methodCache.TryGetValue((t, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(All | BindingFlags.DeclaredOnly))
					if (m.Name == name && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return methodCache[(t, name)] = list.ToArray();
		}

		/// <summary>The method of that name whose parameters fit the argument: one that takes it first, else one with none.</summary>
		internal static MethodInfo FindMethod(Type t, string name, object value, bool hasValue)
		{
			MethodInfo[] ms = Methods(t, name);
			if (hasValue)
				foreach (MethodInfo m in ms)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
				}
			return ms.FirstOrDefault(m => m.GetParameters().Length == 0);
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
				if (r is IEnumerator e) return StartCoroutine(mb, e);
				return r;
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); return null; }
		}

		internal static void LogException(Exception ex) { Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }

		internal static bool Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, null, false);
			if (m == null) return false;
			Invoke(mb, m, null);
			return true;
		}

		internal static bool Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool any = false, named = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed) continue;
				named |= Methods(mb.GetType(), name).Length > 0;
				MethodInfo m = FindMethod(mb.GetType(), name, value, true);
				if (m == null) continue;
				any = true;
				Invoke(mb, m, value);
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			else if (!any && named)
				Debug.LogError("Failed to call function " + name + " of class " + go.name + ": no overload takes " + (value == null ? "null" : value.GetType().Name));
			return any;
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void WakeUnder(GameObject go)
		{
			foreach (Transform t in go.transform.Descendants().ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception ex) { c.done = true; LogException(ex); return; }
			object y = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
			c.waitingOn = y as Coroutine;
		}

		internal static void StopCoroutinesUnder(GameObject go)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		internal static void ScheduleDestroy(Object obj, float at) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.Descendants().ToList())
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
				}
				go.transform.SetParent(null, false);
				objects.RemoveAll(g => g.destroyed);
			}
			else if (obj is Component comp)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
			foreach (Coroutine c in coroutines) if (c.owner.destroyed) c.done = true;
		}

		internal static GameObject CloneHierarchy(GameObject original, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneNode(original, parent, map);
			root.name = original.name + "(Clone)";
			if (parent == null) { root.transform.position = original.transform.position; root.transform.rotation = original.transform.rotation; }
			foreach (Component c in map.Values.OfType<Component>().ToList())
			{
				if (c is Transform) continue;
				for (Type k = c.GetType(); k != typeof(Object); k = k.BaseType)
					foreach (FieldInfo f in k.GetFields(All | BindingFlags.DeclaredOnly))
						if (f.Name != "gameObjectField") f.SetValue(c, Repoint(f.GetValue(c), map));
				c.AfterClone();
			}
			if (!building && root.activeInHierarchy) WakeUnder(root);
			return root;
		}

		static GameObject CloneNode(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeSelfField = src.activeSelfField;
			map[src] = go; map[src.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)c.Copy();
				copy.gameObjectField = go;
				if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children.ToList()) CloneNode(child.gameObject, go.transform, map);
			return go;
		}

		static object Repoint(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a && !(v is string))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object n)) copy.SetValue(n, i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object n) ? n : e);
				return copy;
			}
			return v;
		}

		static IEnumerable<Component> LiveComponents()
		{
			foreach (GameObject g in objects.ToList())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToList())
						if (!c.destroyed) yield return c;
		}

		static GameObject hovered;

		/// <summary>
		/// A frame here sends Start, Update and LateUpdate and steps coroutines, but never
		/// FixedUpdate, OnEnable or OnDisable, which Unity also sends.
		/// </summary>
		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			MouseEvents();
			foreach (MonoBehaviour mb in LiveComponents().OfType<MonoBehaviour>().ToList())
				if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in LiveComponents().OfType<MonoBehaviour>().ToList())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
			foreach (Component c in LiveComponents().ToList()) if (!(c is Behaviour b) || b.enabled) c.EngineFrame();
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.resumeFrame > Time.frameCount || Time.time + 1e-5f < c.resumeTime || (c.waitingOn != null && !c.waitingOn.done)) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour mb in LiveComponents().OfType<MonoBehaviour>().ToList())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "LateUpdate");
			foreach (var p in pendingDestroy.ToList())
				if (p.Value <= Time.time + 1e-5f) { pendingDestroy.Remove(p); DestroyNow(p.Key); }
			Input.mouseDown = false;
			Input.keysDown.Clear();
			if (pendingLoad != null)
			{
				pendingLoad.frames++;
				if (pendingLoad.frames >= 5) { AsyncOperation op = pendingLoad; pendingLoad = null; op.isDone = true; Host.LoadScene(op.sceneName); }
			}
		}

		/// <summary>
		/// Only OnMouseEnter, OnMouseExit and OnMouseDown are sent here, while Unity also sends
		/// OnMouseOver, OnMouseDrag, OnMouseUp and OnMouseUpAsButton.
		/// </summary>
		static void MouseEvents()
		{
			Camera cam = Camera.main;
			GameObject now = null;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) now = hit.transform.gameObject;
			if (now != hovered)
			{
				if (hovered) hovered.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				hovered = now;
				if (now) now.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			}
			if (Input.mouseDown && now) now.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static bool mouseDown;
		internal static readonly HashSet<string> keysDown = new HashSet<string>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can ever read as pressed in this stub, while Unity also reports buttons 1
		/// and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		/// <summary>
		/// Any string is accepted as a key name here, while Unity throws an ArgumentException for
		/// an unknown one.
		/// </summary>
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 here, unlike Unity, which reports the real
		/// display or window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// This only sets a flag, which stops Host.Run before its next frame, where Unity ends the
		/// player.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; }
		/// <summary>
		/// This stub prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
		/// <summary>
		/// These Debug draw calls, like those in Gizmos, do nothing in this stub, while Unity draws
		/// them in the editor's views.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal int frames;
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : Mathf.Min(0.9f, frames * 0.2f); } }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			// Any name is taken, and a later call replaces a pending one. The load always takes a
			// fixed five frames: each Frame adds one, so progress reads 0.2, 0.4, 0.6 and 0.8. The
			// fifth Frame sets isDone, which makes progress 1, and runs Host.LoadScene. Unity
			// takes as long as the load does.
			return Engine.pendingLoad = new AsyncOperation { sceneName = sceneName };
		}
	}
}
