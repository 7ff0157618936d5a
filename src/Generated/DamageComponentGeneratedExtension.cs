// Generated code, in the Entitas code generator's shape: the Damage component's accessors.

using BrataRen.Bounzy;
using Entitas;

/// <summary>
/// Accessors for the Damage component, one int value per entity: read it, test for it or add it.
/// </summary>
public static class DamageComponentGeneratedExtension {
	static DamageComponent Create(int newValue) { var c = new DamageComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public DamageComponent damage { get { return (DamageComponent)entity.GetComponent(ComponentIndex<DamageComponent>.value); } }
		public bool hasDamage { get { return entity.HasComponent(ComponentIndex<DamageComponent>.value); } }
		// Adds a fresh component holding the value; this extension offers no replace member.
		public Entity AddDamage(int newValue) { return entity.AddComponent(ComponentIndex<DamageComponent>.value, Create(newValue)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherDamage;

	/// <summary>
	/// Matches every entity with a Damage component; created once, on first access.
	/// </summary>
	public static IMatcher Damage { get { return _matcherDamage ?? (_matcherDamage = Matcher.AllOf(ComponentIndex<DamageComponent>.value)); } }
}
