// Generated code, in the Entitas code generator's shape: the PoisonHero component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class PoisonHeroComponentGeneratedExtension {
	/// <summary>
	/// The damage amount is stored as given, with no range check.
	/// </summary>
	static PoisonHeroComponent Create(int newDamage) { var c = new PoisonHeroComponent(); c.damage = newDamage; return c; }

	extension(Entity entity) {
		public PoisonHeroComponent poisonHero { get { return (PoisonHeroComponent)entity.GetComponent(ComponentIndex<PoisonHeroComponent>.value); } }
		// Guards AddPoisonHero, which throws when the entity already has the component.
		public bool hasPoisonHero { get { return entity.HasComponent(ComponentIndex<PoisonHeroComponent>.value); } }
		// There is no replace or remove here, so the damage is fixed once added through this
		// helper.
		public Entity AddPoisonHero(int newDamage) { return entity.AddComponent(ComponentIndex<PoisonHeroComponent>.value, Create(newDamage)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherPoisonHero;

	public static IMatcher PoisonHero { get { return _matcherPoisonHero ?? (_matcherPoisonHero = Matcher.AllOf(ComponentIndex<PoisonHeroComponent>.value)); } }
}
