// Generated code, in the Entitas code generator's shape: the StormcallerHero component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class StormcallerHeroComponentGeneratedExtension {
	/// <summary>
	/// The component carries no data, so one instance is attached to every flagged entity.
	/// </summary>
	static readonly StormcallerHeroComponent stormcallerHeroComponent = new StormcallerHeroComponent();

	extension(Entity entity) {
		public bool isStormcallerHero {
			get { return entity.HasComponent(ComponentIndex<StormcallerHeroComponent>.value); }
			// Compares with the current state first. Example: an entity already flagged and set to
			// true again stays unchanged, instead of AddComponent throwing.
			set { if (value != entity.isStormcallerHero) { if (value) entity.AddComponent(ComponentIndex<StormcallerHeroComponent>.value, stormcallerHeroComponent); else entity.RemoveComponent(ComponentIndex<StormcallerHeroComponent>.value); } }
		}
		// Returns the entity so it can chain after CreateEntity.
		public Entity IsStormcallerHero(bool value) { entity.isStormcallerHero = value; return entity; }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherStormcallerHero;

	/// <summary>
	/// Cached matcher over the flag's index.
	/// </summary>
	public static IMatcher StormcallerHero { get { return _matcherStormcallerHero ?? (_matcherStormcallerHero = Matcher.AllOf(ComponentIndex<StormcallerHeroComponent>.value)); } }
}
