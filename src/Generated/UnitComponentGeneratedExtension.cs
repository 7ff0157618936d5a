// Generated code, in the Entitas code generator's shape: the Unit component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class UnitComponentGeneratedExtension {
	/// <summary>
	/// Wraps the given UnitData in a new component; the data object is kept as passed.
	/// </summary>
	static UnitComponent Create(UnitData newData) { var c = new UnitComponent(); c.data = newData; return c; }

	extension(Entity entity) {
		public UnitComponent unit { get { return (UnitComponent)entity.GetComponent(ComponentIndex<UnitComponent>.value); } }
		// Guards AddUnit, which throws if the entity already has a Unit.
		public bool hasUnit { get { return entity.HasComponent(ComponentIndex<UnitComponent>.value); } }
		// There is no replace or remove here, so a unit's data is set once through this helper.
		public Entity AddUnit(UnitData newData) { return entity.AddComponent(ComponentIndex<UnitComponent>.value, Create(newData)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherUnit;

	public static IMatcher Unit { get { return _matcherUnit ?? (_matcherUnit = Matcher.AllOf(ComponentIndex<UnitComponent>.value)); } }
}
