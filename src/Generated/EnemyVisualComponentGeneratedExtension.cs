// Generated code, in the Entitas code generator's shape: the EnemyVisual component's accessors.

using BrataRen.Bounzy;
using Entitas;

/// <summary>
/// Accessors for the EnemyVisual component, which holds a single string per entity: read it, test
/// for it or add it.
/// </summary>
public static class EnemyVisualComponentGeneratedExtension {
	static EnemyVisualComponent Create(string newValue) { var c = new EnemyVisualComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public EnemyVisualComponent enemyVisual { get { return (EnemyVisualComponent)entity.GetComponent(ComponentIndex<EnemyVisualComponent>.value); } }
		// Test this before reading enemyVisual, since the getter assumes the component is present.
		public bool hasEnemyVisual { get { return entity.HasComponent(ComponentIndex<EnemyVisualComponent>.value); } }
		public Entity AddEnemyVisual(string newValue) { return entity.AddComponent(ComponentIndex<EnemyVisualComponent>.value, Create(newValue)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherEnemyVisual;

	/// <summary>
	/// Built on first access and kept in the static field for every later call.
	/// </summary>
	public static IMatcher EnemyVisual { get { return _matcherEnemyVisual ?? (_matcherEnemyVisual = Matcher.AllOf(ComponentIndex<EnemyVisualComponent>.value)); } }
}
