// Stands in for the scene and prefab data the engine would load: blank placeholders for missing references, and Instantiate's deep clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Placeholders {
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		// Placeholders that reference placeholders stop here, so that types which reference each other end.
		const int MaxDepth = 4;
		static int nesting;

		internal static bool IsEngineObject(Type t) { return typeof(Object).IsAssignableFrom(t); }

		internal static IEnumerable<FieldInfo> SerializedFields(Type type) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral) yield return f;
				}
			}
		}

		// Fills the empty serialized references of a component or asset with blank placeholders named after the field.
		internal static void Fill(object target, GameObject owner) {
			if (owner != null && Depth(owner) >= MaxDepth || nesting >= MaxDepth * 2) return;
			nesting++;
			try {
				FillFields(target, owner);
			} finally {
				nesting--;
			}
		}

		static void FillFields(object target, GameObject owner) {
			foreach (FieldInfo f in SerializedFields(target.GetType())) {
				Type ft = f.FieldType;
				object value = f.GetValue(target);
				if (ft == typeof(string)) {
					// The engine deserializes an unset string field as empty.
					if (value == null) f.SetValue(target, "");
				} else if (IsEngineObject(ft)) {
					if (value as Object == null) f.SetValue(target, Make(ft, f.Name, owner));
				} else if (ft.IsArray && IsEngineObject(ft.GetElementType())) {
					if (value == null || ((Array)value).Length == 0) {
						Array a = Array.CreateInstance(ft.GetElementType(), 4);
						for (int i = 0; i < 4; i++) a.SetValue(Make(ft.GetElementType(), f.Name + "[" + i + "]", owner), i);
						f.SetValue(target, a);
					}
				} else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsEngineObject(ft.GetGenericArguments()[0])) {
					var list = (IList)value ?? (IList)Activator.CreateInstance(ft);
					if (list.Count == 0) {
						for (int i = 0; i < 4; i++) list.Add(Make(ft.GetGenericArguments()[0], f.Name + "[" + i + "]", owner));
					}
					f.SetValue(target, list);
				} else if (value is IList items && !(value is string)) {
					foreach (object item in items) if (IsPlainData(item)) Fill(item, owner);
				} else if (IsPlainData(value)) {
					Fill(value, owner);
					// A struct is filled as a boxed copy, which goes back into the field.
					if (ft.IsValueType) f.SetValue(target, value);
				}
			}
		}

		// A [Serializable] class or struct of the game's, whose engine references the engine serializes too.
		static bool IsPlainData(object v) {
			return v != null && !(v is Object) && !(v is string) && (v.GetType().IsClass || !v.GetType().IsPrimitive && !v.GetType().IsEnum && v.GetType().Namespace != "UnityEngine") && v.GetType().IsDefined(typeof(SerializableAttribute), false);
		}

		static int Depth(GameObject go) {
			int n = 0;
			for (Transform t = go.transform; t != null; t = t._parent) if (t._gameObject.placeholder) n++;
			return n;
		}

		static Type Concrete(Type t) {
			if (t == typeof(TMPro.TMP_Text)) return typeof(TMPro.TextMeshProUGUI);
			if (t.IsAbstract || t.IsInterface || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
			return t;
		}

		static Object Make(Type type, string name, GameObject owner) {
			Type t = Concrete(type);
			if (t == null) return null;
			if (t == typeof(GameObject)) return Child(owner, name);
			if (typeof(Component).IsAssignableFrom(t)) {
				// A field of a game script type is wired to the scene's own instance, where the host built one.
				if (t.Assembly != typeof(Object).Assembly) {
					foreach (GameObject go in Engine.objects) {
						if (go.placeholder || go.destroyed) continue;
						foreach (Component c in go.components) if (c.GetType() == t) return c;
					}
				}
				GameObject child = Child(owner, name);
				return typeof(Transform).IsAssignableFrom(t) ? child.transform : child.AddComponent(t);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(t)) {
				ScriptableObject so = ScriptableObject.CreateInstance(t);
				so.name = name;
				Fill(so, null);
				return so;
			}
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			var asset = (Object)Activator.CreateInstance(t, true);
			asset.name = name;
			return asset;
		}

		internal static GameObject Child(GameObject owner, string name) {
			var go = new GameObject(name, owner == null || owner.isAsset);
			go.placeholder = true;
			if (owner != null) go._transform.SetParent(owner._transform, false);
			return go;
		}

		internal static T Blank<T>(GameObject go) {
			Type t = Concrete(typeof(T));
			if (t == null || !typeof(Component).IsAssignableFrom(t)) return default(T);
			return (T)(object)go.AddComponent(t);
		}

		internal static Object Blank(GameObject go, Type type) {
			Type t = Concrete(type);
			if (t == null || !typeof(Component).IsAssignableFrom(t)) return null;
			return go.AddComponent(t);
		}
	}

	internal static class Cloning {
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static bool busy;

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace) {
			if (original is GameObject go) return CloneRoot(go, parent, worldSpace, null);
			if (original is Component c) {
				var map = new Dictionary<Object, Object>();
				CloneRoot(c.gameObject, parent, worldSpace, map);
				return map[c];
			}
			// Only the top-level fields are copied, so the copy shares lists, arrays and nested
			// objects with the original. Unity's Instantiate gives the copy its own serialized
			// data.
			Object copy = original.ShallowCopy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneRoot(GameObject original, Transform parent, bool worldSpace, Dictionary<Object, Object> map) {
			map = map ?? new Dictionary<Object, Object>();
			GameObject root;
			busy = true;
			try {
				root = CloneTree(original, map);
				root.name = original.name + "(Clone)";
				root._transform.localPosition = original.transform.position;
				root._transform.localScale = original.transform.lossyScale;
				if (parent != null) root._transform.SetParent(parent, worldSpace);
				foreach (Object clone in map.Values) if (clone is Component c && !(c is Transform)) Remap(c, map);
			} finally {
				busy = false;
			}
			foreach (Object clone in map.Values) {
				if (clone is MonoBehaviour mb) Engine.behaviours.Add(mb);
				if (Engine.building && clone is Component c) Engine.pending.Add(c);
			}
			if (!Engine.building && root.activeInHierarchy) Lifecycle.ActivationChanged(root, true);
			return root;
		}

		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map) {
			var t = (Transform)original._transform.ShallowCopy();
			t._parent = null;
			t.children = new List<Transform>();
			var go = new GameObject(original.name, false, t);
			go._activeSelf = original._activeSelf;
			go.tag = original.tag;
			go.layer = original.layer;
			go.placeholder = original.placeholder;
			map[original] = go;
			map[original._transform] = t;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				// MemberwiseClone copies every field, serialized or not, whereas Unity's
				// Instantiate copies only serialized fields and leaves the others at their initial
				// values. Remap then adjusts some of these fields.
				var copy = (Component)c.ShallowCopy();
				copy._gameObject = go;
				if (copy is Behaviour b) { b.awoken = false; b.started = false; }
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original._transform.children) {
				GameObject cc = CloneTree(child._gameObject, map);
				cc._transform._parent = t;
				t.children.Add(cc._transform);
			}
			return go;
		}

		// References into the cloned tree point at the clones; lists and arrays are copied, events start with no listeners.
		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Fields)) {
					object v = f.GetValue(c);
					if (v == null) continue;
					if (v is Object o) {
						if (map.TryGetValue(o, out Object m)) f.SetValue(c, m);
					} else if (v is Delegate) {
						f.SetValue(c, null);
					} else if (v is Events.UnityEventBase) {
						f.SetValue(c, Activator.CreateInstance(v.GetType()));
					} else if (v is Array a) {
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					} else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
						var copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
						f.SetValue(c, copy);
					}
				}
			}
		}
	}
}
