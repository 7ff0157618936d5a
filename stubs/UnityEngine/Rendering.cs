// Stands in for the engine's rendering, animation and platform components: state holders that draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float aspect { get; set; } = 16f / 9f;
		public Color backgroundColor { get; set; }
		public float depth { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture { get; set; }

		/// <summary>
		/// Draws nothing, unlike Unity, which renders the camera's view once when called.
		/// </summary>
		public void Render() { }
	}

	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1 }

	public class Canvas : Behaviour {
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public string sortingLayerName { get; set; } = "Default";
	}

	public class CanvasRenderer : Component { }

	public class CanvasGroup : Behaviour {
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public class Renderer : Component {
		public Material material { get; set; } = new Material();
		// One world unit square around the object, scaled with it: the art's size is not known.
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer {
		readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly HashSet<string> triggers = new HashSet<string>();
		string state;

		/// <summary>
		/// Keeps only the state name. The layer and normalizedTime are ignored and nothing
		/// animates, unlike Unity.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
	}

	public struct AnimatorStateInfo { }

	public class StateMachineBehaviour : ScriptableObject {
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class ParticleSystem : Component {
		internal bool playing;
		internal float duration = 5f;
		internal Color color = Color.white;

		public MainModule main { get { return new MainModule(this); } }
		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Does nothing here, while Unity removes every live particle.
		/// </summary>
		public void Clear() { }

		public struct MainModule {
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public float duration { get { return system.duration; } }
		}

		public struct ColorOverLifetimeModule {
			readonly ParticleSystem system;
			internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }
			public MinMaxGradient color { get { return new MinMaxGradient(system.color); } set { system.color = value.color; } }
		}

		public struct MinMaxGradient {
			public Color color;
			public MinMaxGradient(Color color) { this.color = color; }
			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}
	}

	// No Java side in the stand-in: calls are logged and answer the type's default.
	public class AndroidJavaObject : IDisposable {
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string methodName, params object[] args) {
			Debug.Log("AndroidJavaObject " + className + "." + methodName);
			return default(T);
		}

		public T GetStatic<T>(string fieldName) {
			// Gives an object named class.field when AndroidJavaObject is asked for, and the
			// type's default otherwise, without reading any Java field as Unity does.
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
