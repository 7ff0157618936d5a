// Generated code, in the Entitas code generator's shape: the BringDownBalls component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

/// <summary>
/// Per-entity accessors for BringDownBalls, a component holding a Vector2: read it, test for it or
/// add it.
/// </summary>
public static class BringDownBallsComponentGeneratedExtension {
	static BringDownBallsComponent Create(Vector2 newValue) { var c = new BringDownBallsComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public BringDownBallsComponent bringDownBalls { get { return (BringDownBallsComponent)entity.GetComponent(ComponentIndex<BringDownBallsComponent>.value); } }
		// Test this before reading bringDownBalls on an entity that may lack the component.
		public bool hasBringDownBalls { get { return entity.HasComponent(ComponentIndex<BringDownBallsComponent>.value); } }
		public Entity AddBringDownBalls(Vector2 newValue) { return entity.AddComponent(ComponentIndex<BringDownBallsComponent>.value, Create(newValue)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherBringDownBalls;

	/// <summary>
	/// Cached after first access, so every caller shares one matcher instance.
	/// </summary>
	public static IMatcher BringDownBalls { get { return _matcherBringDownBalls ?? (_matcherBringDownBalls = Matcher.AllOf(ComponentIndex<BringDownBallsComponent>.value)); } }
}
