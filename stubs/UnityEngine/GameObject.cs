// Stands in for the engine's GameObject: name, active state, tag, layer and components.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		// A stand-in for missing art: hands out blank components and children on demand.
		internal bool placeholder;
		// A loaded prefab: never in the scene, never sent messages.
		internal bool isAsset;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false) {
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset, Transform transform = null) {
			this.name = name;
			isAsset = asset;
			// Every object gets a RectTransform, so UI code finds one wherever it asks.
			_transform = transform ?? new RectTransform();
			_transform._gameObject = this;
			this.components.Add(_transform);
			if (!asset) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy {
			get { return _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (_activeSelf == value || destroyed) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy) Lifecycle.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) return _transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			components.Add(c);
			Lifecycle.Added(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			// Unity returns null when no component matches. Here, a placeholder object instead
			// gets a new blank component of that type added and returned.
			return placeholder ? Placeholders.Blank<T>(this) : default(T);
		}

		public T[] GetComponents<T>() {
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) {
			var list = new List<T>();
			Collect(list, includeInactive, true);
			if (list.Count > 0) return list[0];
			return placeholder ? Placeholders.Blank<T>(this) : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var list = new List<T>();
			Collect(list, includeInactive, false);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive, bool first) {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) {
				if (c is T t) { list.Add(t); if (first) return; }
			}
			foreach (Transform child in _transform.children) {
				child._gameObject.Collect(list, includeInactive, first);
				if (first && list.Count > 0) return;
			}
		}

		public T GetComponentInParent<T>() {
			for (Transform t = _transform; t != null; t = t._parent) {
				foreach (Component c in t._gameObject.components) if (c is T found) return found;
			}
			return placeholder ? Placeholders.Blank<T>(this) : default(T);
		}

		public static GameObject Find(string name) { return Engine.Find(name); }

		/// <summary>
		/// A tag that no object carries gives null here, and so does a tag that is not defined at
		/// all. Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.objects) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
