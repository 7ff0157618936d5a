// Generated code, in the Entitas code generator's shape: the FingerDown component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

/// <summary>
/// Only lets code add FingerDown, a Vector3 position, to an entity; its matcher lives in
/// InputMatcher, not GameMatcher.
/// </summary>
public static class FingerDownComponentGeneratedExtension {
	static FingerDownComponent Create(Vector3 newPosition) { var c = new FingerDownComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public Entity AddFingerDown(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerDownComponent>.value, Create(newPosition)); }
	}
}

public partial class InputMatcher {
	static IMatcher _matcherFingerDown;

	/// <summary>
	/// Created once on first use, after which the cached matcher is returned.
	/// </summary>
	public static IMatcher FingerDown { get { return _matcherFingerDown ?? (_matcherFingerDown = Matcher.AllOf(ComponentIndex<FingerDownComponent>.value)); } }
}
