// Generated code, in the Entitas code generator's shape: the FrontlineHeroUnit component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class FrontlineHeroUnitComponentGeneratedExtension {
	static FrontlineHeroUnit Create(HeroUnitData newValue) { var c = new FrontlineHeroUnit(); c.value = newValue; return c; }

	extension(Entity entity) {
		public FrontlineHeroUnit frontlineHeroUnit { get { return (FrontlineHeroUnit)entity.GetComponent(ComponentIndex<FrontlineHeroUnit>.value); } }
		public Entity AddFrontlineHeroUnit(HeroUnitData newValue) { return entity.AddComponent(ComponentIndex<FrontlineHeroUnit>.value, Create(newValue)); }
		// Adds the component when it is missing; otherwise it swaps in a new object, and groups
		// report that as a removal followed by an addition.
		public Entity ReplaceFrontlineHeroUnit(HeroUnitData newValue) { return entity.ReplaceComponent(ComponentIndex<FrontlineHeroUnit>.value, Create(newValue)); }
	}

	extension(Pool pool) {
		// Assumes at most one entity has this component. GetSingleEntity gives null for none and
		// throws for two or more, so every pool accessor below fails once a second one exists.
		public Entity frontlineHeroUnitEntity { get { return pool.GetGroup(GameMatcher.FrontlineHeroUnit).GetSingleEntity(); } }
		public FrontlineHeroUnit frontlineHeroUnit { get { var e = pool.frontlineHeroUnitEntity; return e == null ? null : e.frontlineHeroUnit; } }
		public bool hasFrontlineHeroUnit { get { return pool.frontlineHeroUnitEntity != null; } }
		// Creates a fresh entity without checking for an existing one, so a second call breaks the
		// single-entity rule; the pool's ReplaceFrontlineHeroUnit avoids that.
		public Entity SetFrontlineHeroUnit(HeroUnitData newValue) { return pool.CreateEntity().AddFrontlineHeroUnit(newValue); }
		// The first call on an empty pool creates the entity; later calls replace its component,
		// so the group stays at one.
		public Entity ReplaceFrontlineHeroUnit(HeroUnitData newValue) { var e = pool.frontlineHeroUnitEntity; return e == null ? pool.SetFrontlineHeroUnit(newValue) : e.ReplaceFrontlineHeroUnit(newValue); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherFrontlineHeroUnit;

	public static IMatcher FrontlineHeroUnit { get { return _matcherFrontlineHeroUnit ?? (_matcherFrontlineHeroUnit = Matcher.AllOf(ComponentIndex<FrontlineHeroUnit>.value)); } }
}
