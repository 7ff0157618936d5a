// Generated code, in the Entitas code generator's shape: the HeroUnit component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class HeroUnitComponentGeneratedExtension {
	/// <summary>
	/// Wraps the given HeroUnitData in a new component on each call; the data object itself is kept
	/// as passed.
	/// </summary>
	static HeroUnitComponent Create(HeroUnitData newData) { var c = new HeroUnitComponent(); c.data = newData; return c; }

	extension(Entity entity) {
		public HeroUnitComponent heroUnit { get { return (HeroUnitComponent)entity.GetComponent(ComponentIndex<HeroUnitComponent>.value); } }
		// Lets callers test before AddHeroUnit, which throws on an entity that already has one.
		public bool hasHeroUnit { get { return entity.HasComponent(ComponentIndex<HeroUnitComponent>.value); } }
		// There is no replace or remove here, so the data is set once per entity through this
		// helper.
		public Entity AddHeroUnit(HeroUnitData newData) { return entity.AddComponent(ComponentIndex<HeroUnitComponent>.value, Create(newData)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherHeroUnit;

	public static IMatcher HeroUnit { get { return _matcherHeroUnit ?? (_matcherHeroUnit = Matcher.AllOf(ComponentIndex<HeroUnitComponent>.value)); } }
}
