// Stands in for the LeanTween tweening library: tweens and delayed calls run on the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeInOutQuad, easeOutQuart, easeInOutBounce }

public class LTRect { }

public class LTDescr {
	internal enum Kind { Value, Move, Scale, RotateAround, Alpha, DelayedCall }

	static int lastId;

	internal Kind kind;
	internal GameObject target;
	internal float from, to, time, passed, delay, applied;
	internal Vector3 fromVector, toVector;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool ignoreTimeScale, started, finished, pingPong, backwards;
	// Legs still to run: each repeat is one leg, each ping-pong loop two; below zero runs for ever.
	internal int legs = 1;
	internal Action onComplete;
	internal Action<float> onUpdate;

	internal LTDescr(Kind kind, GameObject target, float time) {
		this.kind = kind;
		this.target = target;
		this.time = time;
		id = ++lastId;
	}

	public int id { get; private set; }
	/// <summary>
	/// Here it is just the sequential id, where LeanTween packs a slot index and a reuse counter
	/// into it.
	/// </summary>
	public int uniqueId { get { return id; } }
	public LTRect ltRect { get; set; }
	public bool hasExtraOnCompletes { get { return onComplete != null && !finished; } }

	public void callOnCompletes() { onComplete?.Invoke(); }

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setEaseInOutBounce() { ease = LeanTweenType.easeInOutBounce; return this; }
	/// <summary>
	/// This adds to any update callback set before, where LeanTween replaces it.
	/// </summary>
	public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate += onUpdate; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setRepeat(int repeat) { legs = repeat; return this; }
	public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setLoopPingPong(int loops) { pingPong = true; legs = loops > 0 ? loops * 2 : -1; return this; }

	internal void Update(float dt) {
		if (kind != Kind.DelayedCall && target == null) { finished = true; return; }
		if (delay > 0f) {
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
			delay = 0f;
		}
		if (!started) Begin();
		passed += dt;
		float t = time <= 0f ? 1f : Math.Min(passed / time, 1f);
		Apply(Ease(backwards ? 1f - t : t));
		if (t < 1f) return;
		if (legs > 1 || legs < 0) {
			if (legs > 0) legs--;
			passed = 0f;
			if (pingPong) backwards = !backwards;
			else applied = 0f;
			return;
		}
		finished = true;
		onComplete?.Invoke();
	}

	internal void Begin() {
		started = true;
		if (kind == Kind.Move) fromVector = target.transform.position;
		else if (kind == Kind.Scale) fromVector = target.transform.localScale;
		else if (kind == Kind.Alpha) from = Alpha(target);
	}

	internal void Apply(float p) {
		switch (kind) {
			case Kind.Value:
				onUpdate?.Invoke(from + (to - from) * p);
				break;
			case Kind.Move:
				target.transform.position = Vector3.LerpUnclamped(fromVector, toVector, p);
				break;
			case Kind.Scale:
				target.transform.localScale = Vector3.LerpUnclamped(fromVector, toVector, p);
				break;
			case Kind.RotateAround:
				target.transform.localEulerAngles += toVector.normalized * (to * p - applied);
				applied = to * p;
				break;
			case Kind.Alpha:
				SetAlpha(target, from + (to - from) * p);
				break;
		}
	}

	static float Alpha(GameObject go) {
		foreach (SpriteRenderer r in go.GetComponentsInChildren<SpriteRenderer>(true)) return r.color.a;
		foreach (Graphic g in go.GetComponentsInChildren<Graphic>(true)) return g.color.a;
		return 1f;
	}

	static void SetAlpha(GameObject go, float a) {
		foreach (SpriteRenderer r in go.GetComponentsInChildren<SpriteRenderer>(true)) { Color c = r.color; c.a = a; r.color = c; }
		foreach (Graphic g in go.GetComponentsInChildren<Graphic>(true)) { Color c = g.color; c.a = a; g.color = c; }
	}

	float Ease(float t) {
		switch (ease) {
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 2) / 2f;
			case LeanTweenType.easeOutQuart: return 1f - (float)Math.Pow(1f - t, 4);
			case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
			default: return t;
		}
	}

	static float BounceOut(float t) {
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
		if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
		return n * (t -= 2.625f / d) * t + 0.984375f;
	}
}

public class LeanTween : MonoBehaviour {
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween() {
		// Tweens advance once per frame, after every LateUpdate, where LeanTween updates them from
		// its own component's Update.
		Engine.OnFrame += Update;
		Engine.Resetting += tweens.Clear;
	}

	static void Update(float unscaledDt) {
		foreach (LTDescr d in tweens.ToArray()) {
			if (!d.finished) Engine.Guard(() => d.Update(d.ignoreTimeScale ? unscaledDt : unscaledDt * Time.timeScale));
		}
		tweens.RemoveAll(d => d.finished);
	}

	static LTDescr Push(LTDescr d) {
		// A tween of no length is at its end state at once; it completes on the next frame.
		if (d.time <= 0f && d.target != null) {
			d.Begin();
			d.Apply(1f);
		}
		tweens.Add(d);
		return d;
	}

	public static LTDescr value(GameObject gameObject, float from, float to, float time) {
		return Push(new LTDescr(LTDescr.Kind.Value, gameObject, time) { from = from, to = to });
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) {
		return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
	}

	public static LTDescr delayedCall(float delayTime, Action callback) {
		return Push(new LTDescr(LTDescr.Kind.DelayedCall, null, delayTime) { onComplete = callback });
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) {
		return Push(new LTDescr(LTDescr.Kind.Move, gameObject, time) { toVector = to });
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) {
		return Push(new LTDescr(LTDescr.Kind.Scale, gameObject, time) { toVector = to });
	}

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return scale(rectTrans.gameObject, to, time); }

	public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) {
		return Push(new LTDescr(LTDescr.Kind.RotateAround, gameObject, time) { toVector = axis, to = add });
	}

	public static LTDescr rotateAround(RectTransform rectTrans, Vector3 axis, float add, float time) { return rotateAround(rectTrans.gameObject, axis, add, time); }

	public static LTDescr alpha(GameObject gameObject, float to, float time) {
		return Push(new LTDescr(LTDescr.Kind.Alpha, gameObject, time) { to = to });
	}

	public static void cancel(GameObject gameObject) {
		foreach (LTDescr d in tweens) if (d.target == gameObject && gameObject != null) d.finished = true;
	}

	public static void cancel(RectTransform rect) { if (rect != null) cancel(rect.gameObject); }

	public static void cancel(GameObject gameObject, int uniqueId) {
		foreach (LTDescr d in tweens) if (d.id == uniqueId && d.target == gameObject) d.finished = true;
	}

	public static void cancel(int uniqueId) {
		foreach (LTDescr d in tweens) if (d.id == uniqueId) d.finished = true;
	}

	/// <summary>
	/// The rect is ignored here and the id alone picks the tween, where LeanTween also checks that
	/// the tween belongs to that rect.
	/// </summary>
	public static void cancel(LTRect ltRect, int uniqueId) { cancel(uniqueId); }
}
