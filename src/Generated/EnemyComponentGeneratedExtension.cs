// Generated code, in the Entitas code generator's shape: the Enemy component's accessors.

using BrataRen.Bounzy;
using Entitas;

/// <summary>
/// Accessors for the Enemy component, which wraps an EnemyData; the systems read enemy.data for
/// stats such as damage and ranged chance.
/// </summary>
public static class EnemyComponentGeneratedExtension {
	static EnemyComponent Create(EnemyData newData) { var c = new EnemyComponent(); c.data = newData; return c; }

	extension(Entity entity) {
		public EnemyComponent enemy { get { return (EnemyComponent)entity.GetComponent(ComponentIndex<EnemyComponent>.value); } }
		public bool hasEnemy { get { return entity.HasComponent(ComponentIndex<EnemyComponent>.value); } }
		// Each add wraps the given data in a fresh component.
		public Entity AddEnemy(EnemyData newData) { return entity.AddComponent(ComponentIndex<EnemyComponent>.value, Create(newData)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherEnemy;

	/// <summary>
	/// Cached matcher for all entities holding Enemy.
	/// </summary>
	public static IMatcher Enemy { get { return _matcherEnemy ?? (_matcherEnemy = Matcher.AllOf(ComponentIndex<EnemyComponent>.value)); } }
}
