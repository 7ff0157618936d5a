// Generated code, in the Entitas code generator's shape: the FingerUp component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

/// <summary>
/// Only adds FingerUp. Changing or removing it goes through Entity directly, and a second add on
/// the same entity throws.
/// </summary>
public static class FingerUpComponentGeneratedExtension {
	static FingerUpComponent Create(Vector3 newPosition) { var c = new FingerUpComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public Entity AddFingerUp(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerUpComponent>.value, Create(newPosition)); }
	}
}

public partial class InputMatcher {
	static IMatcher _matcherFingerUp;

	/// <summary>
	/// Built lazily once and reused; AllOf matchers over the same index compare equal anyway.
	/// </summary>
	public static IMatcher FingerUp { get { return _matcherFingerUp ?? (_matcherFingerUp = Matcher.AllOf(ComponentIndex<FingerUpComponent>.value)); } }
}
