// Stands in for the Lean Touch plug-in: one finger, fed by the host or a test (LeanTouch.SimulateFinger*), its events raised once a frame on the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean {
	public class LeanFinger {
		public float Age;
		public bool Set;
		public bool Held;
		public Vector2 StartScreenPosition;
		public Vector2 LastScreenPosition;
		public Vector2 ScreenPosition;

		public Vector2 ScreenDelta { get { return ScreenPosition - LastScreenPosition; } }

		// The stand-in has no camera: a screen position is a point of the world's xy plane in world units, and the distance is its z.
		public Vector3 GetWorldPosition(float distance) {
			return new Vector3(ScreenPosition.x, ScreenPosition.y, distance);
		}
	}

	public class LeanTouch : MonoBehaviour {
		public static float TapThreshold = 0.2f;
		public static float SwipeThreshold = 1f;
		public static float HeldThreshold = 0.5f;
		public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();

		public static event Action<LeanFinger> OnFingerDown;
		public static event Action<LeanFinger> OnFingerSet;
		public static event Action<LeanFinger> OnFingerDrag;
		public static event Action<LeanFinger> OnFingerHeldDown;
		public static event Action<LeanFinger> OnFingerUp;
		public static event Action<LeanFinger> OnFingerHeldUp;
		public static event Action<LeanFinger> OnFingerSwipe;

		static readonly Queue<KeyValuePair<bool, Vector2>> feed = new Queue<KeyValuePair<bool, Vector2>>();

		static LeanTouch() {
			Engine.OnFrame += Tick;
			Engine.Resetting += () => { feed.Clear(); Fingers.Clear(); };
		}

		// The feed: each call queues one sample and each frame takes the next. Down or move puts the finger at the
		// point (a finger not yet on the screen touches down there); up moves it there and lifts it.
		public static void SimulateFingerDown(Vector2 position) { Feed(true, position); }
		public static void SimulateFingerMove(Vector2 position) { Feed(true, position); }
		public static void SimulateFingerUp(Vector2 position) { Feed(false, position); }

		static void Feed(bool down, Vector2 position) {
			feed.Enqueue(new KeyValuePair<bool, Vector2>(down, position));
		}

		static void Tick(float dt) {
			LeanFinger finger = Fingers.Count > 0 ? Fingers[0] : null;
			if (feed.Count == 0) {
				if (finger != null) Touching(finger, finger.ScreenPosition, dt);
				return;
			}
			var sample = feed.Dequeue();
			if (finger == null) {
				if (!sample.Key) return;
				finger = new LeanFinger { Set = true, StartScreenPosition = sample.Value, LastScreenPosition = sample.Value, ScreenPosition = sample.Value };
				Fingers.Add(finger);
				OnFingerDown?.Invoke(finger);
			}
			Touching(finger, sample.Value, dt);
			if (sample.Key) return;
			finger.Set = false;
			Fingers.Remove(finger);
			OnFingerUp?.Invoke(finger);
			if (finger.Held) {
				OnFingerHeldUp?.Invoke(finger);
			} else if (finger.Age <= TapThreshold && (finger.ScreenPosition - finger.StartScreenPosition).magnitude >= SwipeThreshold) {
				OnFingerSwipe?.Invoke(finger);
			}
		}

		static void Touching(LeanFinger finger, Vector2 position, float dt) {
			finger.LastScreenPosition = finger.ScreenPosition;
			finger.ScreenPosition = position;
			finger.Age += dt;
			OnFingerSet?.Invoke(finger);
			if (finger.ScreenDelta != Vector2.zero) OnFingerDrag?.Invoke(finger);
			if (!finger.Held && finger.Age >= HeldThreshold && (finger.ScreenPosition - finger.StartScreenPosition).magnitude < SwipeThreshold) {
				finger.Held = true;
				OnFingerHeldDown?.Invoke(finger);
			}
		}
	}
}
