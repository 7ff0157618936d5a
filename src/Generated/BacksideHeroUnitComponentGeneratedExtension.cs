// Generated code, in the Entitas code generator's shape: the BacksideHeroUnit component's accessors.

using BrataRen.Bounzy;
using Entitas;

/// <summary>
/// Accessors for the BacksideHeroUnit component, which holds a HeroUnitData, both per entity and as
/// a single entity in the pool.
/// </summary>
public static class BacksideHeroUnitComponentGeneratedExtension {
	static BacksideHeroUnit Create(HeroUnitData newValue) { var c = new BacksideHeroUnit(); c.value = newValue; return c; }

	extension(Entity entity) {
		// The entity must already hold the component when this is read.
		public BacksideHeroUnit backsideHeroUnit { get { return (BacksideHeroUnit)entity.GetComponent(ComponentIndex<BacksideHeroUnit>.value); } }
		public Entity AddBacksideHeroUnit(HeroUnitData newValue) { return entity.AddComponent(ComponentIndex<BacksideHeroUnit>.value, Create(newValue)); }
		public Entity ReplaceBacksideHeroUnit(HeroUnitData newValue) { return entity.ReplaceComponent(ComponentIndex<BacksideHeroUnit>.value, Create(newValue)); }
	}

	extension(Pool pool) {
		// GetSingleEntity gives null when no entity holds the component, and the members below
		// test for that.
		public Entity backsideHeroUnitEntity { get { return pool.GetGroup(GameMatcher.BacksideHeroUnit).GetSingleEntity(); } }
		public BacksideHeroUnit backsideHeroUnit { get { var e = pool.backsideHeroUnitEntity; return e == null ? null : e.backsideHeroUnit; } }
		public bool hasBacksideHeroUnit { get { return pool.backsideHeroUnitEntity != null; } }
		// Always creates a new entity; ReplaceBacksideHeroUnit on the pool reuses the existing one
		// instead.
		public Entity SetBacksideHeroUnit(HeroUnitData newValue) { return pool.CreateEntity().AddBacksideHeroUnit(newValue); }
		// For example, the first call creates the entity, and a second call only swaps its
		// HeroUnitData.
		public Entity ReplaceBacksideHeroUnit(HeroUnitData newValue) { var e = pool.backsideHeroUnitEntity; return e == null ? pool.SetBacksideHeroUnit(newValue) : e.ReplaceBacksideHeroUnit(newValue); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherBacksideHeroUnit;

	/// <summary>
	/// Matches entities holding the component; built lazily, then reused.
	/// </summary>
	public static IMatcher BacksideHeroUnit { get { return _matcherBacksideHeroUnit ?? (_matcherBacksideHeroUnit = Matcher.AllOf(ComponentIndex<BacksideHeroUnit>.value)); } }
}
