// Stands in for the engine's Transform and RectTransform: positions, scale, parent and children (no rotation in the position math).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 _localPosition;
		Vector3 _localScale = Vector3.one;
		Vector3 _localEulerAngles;

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localEulerAngles; } set { _localEulerAngles = value; } }

		internal Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 position {
			get { return _parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
			set { _localPosition = _parent == null ? value : Divide(value - _parent.position, _parent.lossyScale); }
		}

		static Vector3 Divide(Vector3 v, Vector3 s) {
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays) {
			if (parent == _parent) return;
			GameObject go = _gameObject;
			bool wasActive = go.activeInHierarchy;
			Vector3 pos = position;
			Vector3 scale = lossyScale;
			if (_parent != null) _parent.children.Remove(this);
			_parent = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				_localScale = _parent == null ? scale : Divide(scale, _parent.lossyScale);
			}
			if (wasActive != go.activeInHierarchy) Lifecycle.ActivationChanged(go, !wasActive);
		}

		public Transform GetChild(int index) {
			// On a placeholder, an index past the end makes children up to that index. Unity
			// instead throws for a child index out of bounds.
			if (index >= children.Count && _gameObject.placeholder) {
				while (children.Count <= index) Placeholders.Child(_gameObject, _gameObject.name + "[" + children.Count + "]");
			}
			return children[index];
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c._gameObject.name == part) { next = c; break; }
				if (next == null) {
					// Null comes back only for a real object. A placeholder makes the missing
					// child where Unity would give null.
					if (!t._gameObject.placeholder) return null;
					next = Placeholders.Child(t._gameObject, part).transform;
				}
				t = next;
			}
			return t;
		}

		public void SetSiblingIndex(int index) {
			if (_parent == null) return;
			List<Transform> list = _parent.children;
			list.Remove(this);
			list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform {
		public enum Axis { Horizontal, Vertical }

		Vector2 _size;

		/// <summary>
		/// Always the same as localPosition here, while in Unity the anchors and pivot shift it.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
		/// <summary>
		/// Always centred, as if the pivot were at the middle.
		/// </summary>
		public Rect rect { get { return new Rect(-_size.x / 2, -_size.y / 2, _size.x, _size.y); } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			if (axis == Axis.Horizontal) _size.x = size; else _size.y = size;
		}
	}
}
