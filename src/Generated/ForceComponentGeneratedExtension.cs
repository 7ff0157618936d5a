// Generated code, in the Entitas code generator's shape: the Force component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class ForceComponentGeneratedExtension {
	/// <summary>
	/// Each call builds a fresh component object, so two entities never share one Force through
	/// this helper.
	/// </summary>
	static ForceComponent Create(Vector2 newValue, float newDelay) { var c = new ForceComponent(); c.value = newValue; c.delay = newDelay; return c; }

	extension(Entity entity) {
		public ForceComponent force { get { return (ForceComponent)entity.GetComponent(ComponentIndex<ForceComponent>.value); } }
		// Guards AddForce, which throws when a Force is already present, and RemoveForce, which
		// throws when none is.
		public bool hasForce { get { return entity.HasComponent(ComponentIndex<ForceComponent>.value); } }
		public Entity AddForce(Vector2 newValue, float newDelay) { return entity.AddComponent(ComponentIndex<ForceComponent>.value, Create(newValue, newDelay)); }
		// The removal goes through the pool's change handling, so groups built on
		// GameMatcher.Force drop the entity.
		public Entity RemoveForce() { return entity.RemoveComponent(ComponentIndex<ForceComponent>.value); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherForce;

	public static IMatcher Force { get { return _matcherForce ?? (_matcherForce = Matcher.AllOf(ComponentIndex<ForceComponent>.value)); } }
}
