// Stands in for the engine's UI: events, event-system types, and the UI components as state holders (nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		internal readonly List<Delegate> listeners = new List<Delegate>();

		public void RemoveAllListeners() { listeners.Clear(); }
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() {
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
		}
	}
}

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour { }

	public abstract class BaseEventData { }

	public class PointerEventData : BaseEventData { }

	public abstract class BaseInputModule : UIBehaviour { }

	public abstract class PointerInputModule : BaseInputModule { }

	public class StandaloneInputModule : PointerInputModule { }
}

namespace UnityEngine.UI {
	public class Selectable : UIBehaviour {
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Graphic : UIBehaviour {
		internal float crossFadeAlpha = 1f;

		public virtual Color color { get; set; } = Color.white;

		// The fade is not animated: the alpha is at its target at once.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { crossFadeAlpha = alpha; }
		/// <summary>
		/// Does nothing, unlike Unity, which sizes the graphic to its sprite or texture.
		/// </summary>
		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic {
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class Text : MaskableGraphic {
		public virtual string text { get; set; } = "";
	}

	public class ScrollRect : UIBehaviour {
		public enum MovementType { Elastic, Clamped }

		public class ScrollRectEvent : UnityEvent<Vector2> { }

		Vector2 normalizedPosition = new Vector2(0, 1);

		public RectTransform content { get; set; }
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public Vector2 velocity { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		public float horizontalNormalizedPosition {
			get { return normalizedPosition.x; }
			set { SetNormalizedPosition(new Vector2(value, normalizedPosition.y)); }
		}

		public float verticalNormalizedPosition {
			get { return normalizedPosition.y; }
			set { SetNormalizedPosition(new Vector2(normalizedPosition.x, value)); }
		}

		/// <summary>
		/// Only stores the position and, when it changed, raises onValueChanged at once. The
		/// content is never moved as it is in Unity.
		/// </summary>
		void SetNormalizedPosition(Vector2 p) {
			if (p == normalizedPosition) return;
			normalizedPosition = p;
			onValueChanged.Invoke(p);
		}

		/// <summary>
		/// No drag state is kept, unlike Unity.
		/// </summary>
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}

namespace UnityEngine.SceneManagement {
	// Only imported by the code; it loads no scene.
	internal static class Imported { }
}

namespace UnityEngine.Assertions {
	// Only imported by the code.
	public static class Assert { }
}
