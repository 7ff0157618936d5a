// Stands in for the engine's player loop: the host's control class (Engine) and the message dispatch of the object lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Component> pending = new List<Component>();
		internal static bool building;
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();

		public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		// Exceptions thrown by messages, coroutines and callbacks: logged and kept here, and the frame goes on as the engine's does.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static event Action<float> OnFrame;
		internal static event Action Resetting;

		public static void Reset() {
			building = false;
			pending.Clear();
			foreach (GameObject go in objects.ToArray()) if (go._transform._parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			Coroutines.Clear();
			Physics2D.Clear();
			Resources.Clear();
			Resetting?.Invoke();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Load();
			Exceptions.Clear();
		}

		public static void BeginScene() { building = true; }

		public static void EndScene() {
			for (int i = 0; i < pending.Count; i++) Placeholders.Fill(pending[i], pending[i].gameObject);
			building = false;
			var list = pending.ToArray();
			pending.Clear();
			foreach (Component c in list) {
				if (c is Behaviour b && !b.destroyed && !b.gameObject.isAsset && b.gameObject.activeInHierarchy) Lifecycle.Awaken(b);
			}
		}

		public static void Step(int frames = 1) {
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame() {
			Time.BeginFrame();
			Input.BeginFrame();
			behaviours.RemoveAll(b => b.destroyed);
			var list = behaviours.ToArray();
			foreach (MonoBehaviour b in list) {
				if (!b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled) {
					b.started = true;
					Lifecycle.Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in list) if (b.started && !b.destroyed && b.isActiveAndEnabled) Lifecycle.Send(b, "Update");
			Coroutines.Tick(false);
			foreach (MonoBehaviour b in list) if (b.started && !b.destroyed && b.isActiveAndEnabled) Lifecycle.Send(b, "LateUpdate");
			// Physics advances once per frame, after LateUpdate and by the frame's scaled time,
			// where the engine steps it in fixed steps before Update; no FixedUpdate message is
			// ever sent.
			Physics2D.Step(Time.deltaTime);
			Guard(() => OnFrame?.Invoke(Time.unscaledDeltaTime));
			Coroutines.Tick(true);
			ProcessDestroys();
			Input.EndFrame();
		}

		public static void PressKey(KeyCode key) { Input.pending.Add(key); }

		public static void SendApplicationPause(bool paused) {
			// The engine writes PlayerPrefs to disk when a mobile app goes to the background.
			if (paused) PlayerPrefs.Save();
			Broadcast("OnApplicationPause", paused);
		}

		static void Broadcast(string message, bool value) {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.awoken && !b.destroyed && b.isActiveAndEnabled) Lifecycle.Send(b, message, value);
			}
		}

		// The UI's event system: a tap on a button runs its click handlers; an exception in one is logged and kept, as in a message.
		public static void Click(UI.Button button) { Guard(button.onClick.Invoke); }

		internal static void Guard(Action action) {
			try { action(); } catch (Exception e) { Report(e); }
		}

		internal static void Report(Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static GameObject Find(string name) {
			if (name.Contains("/")) {
				// A path: from a root object when it starts with '/', else from any object of that name.
				bool fromRoot = name.StartsWith("/");
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in objects.ToArray()) {
					if ((!fromRoot || go._transform._parent == null) && go.name == parts[0] && !go.destroyed) {
						Transform t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				}
				return null;
			}
			foreach (GameObject go in objects) if (go.name == name && !go.destroyed && go.activeInHierarchy) return go;
			return null;
		}

		internal static void QueueDestroy(Object obj, float delay) {
			if (obj == null) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void ProcessDestroys() {
			var due = destroyQueue.FindAll(p => p.Value <= Time.time);
			destroyQueue.RemoveAll(p => p.Value <= Time.time);
			foreach (var p in due) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object obj) {
			if (obj == null) return;
			if (obj is GameObject go) {
				if (go.activeInHierarchy) {
					go._activeSelf = false;
					Lifecycle.ActivationChanged(go, false);
				}
				DestroyTree(go);
				go._transform._parent?.children.Remove(go._transform);
				go._transform._parent = null;
			} else if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not permitted.");
			} else if (obj is Component c) {
				if (c is Behaviour b) {
					if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Lifecycle.Send(b, "OnDisable");
					if (b is MonoBehaviour m) Coroutines.StopAll(m);
					if (b.awoken) Lifecycle.Send(b, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			} else {
				obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (c is Behaviour b && b.awoken) Lifecycle.Send(b, "OnDestroy");
				if (c is MonoBehaviour m) Coroutines.StopAll(m);
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go._transform.children.ToArray()) DestroyTree(child._gameObject);
		}
	}

	internal static class Lifecycle {
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		// The message method of that name, of any access level, the most derived first: no parameter, or the message's one.
		static MethodInfo Find(Type type, string name, Type argType) {
			var key = new KeyValuePair<Type, string>(type, name);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		internal static void Send(Behaviour b, string name, object arg = null) {
			MethodInfo m = Find(b.GetType(), name, arg?.GetType());
			if (m == null) return;
			try {
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
			} catch (Exception e) {
				Engine.Report(e);
			}
		}

		internal static void Added(Component c) {
			GameObject go = c.gameObject;
			if (go.isAsset) { Placeholders.Fill(c, go); return; }
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
			if (Engine.building) { Engine.pending.Add(c); return; }
			Placeholders.Fill(c, go);
			if (c is Behaviour b && go.activeInHierarchy) Awaken(b);
		}

		internal static void Awaken(Behaviour b) {
			if (b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool active) {
			if (go.isAsset || Engine.building || Cloning.busy || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) {
				if (go.activeInHierarchy != active) return;
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (active) {
					if (!b.awoken) Awaken(b);
					else if (b.enabled) Send(b, "OnEnable");
				} else {
					if (b.awoken && b.enabled) Send(b, "OnDisable");
					if (b is MonoBehaviour m) Coroutines.StopAll(m);
				}
			}
			foreach (Transform child in go._transform.children.ToArray()) {
				if (child._gameObject._activeSelf) ActivationChanged(child._gameObject, active);
			}
		}
	}
}
