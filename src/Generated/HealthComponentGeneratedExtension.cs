// Generated code, in the Entitas code generator's shape: the Health component's accessors.

using System.Collections.Generic;
using BrataRen.Bounzy;
using Entitas;

public static class HealthComponentGeneratedExtension {
	/// <summary>
	/// The damages list is stored by reference, so passing the same list to ReplaceHealth keeps it
	/// shared between the old and new component.
	/// </summary>
	static HealthComponent Create(int newValue, List<Damage> newDamages) { var c = new HealthComponent(); c.value = newValue; c.damages = newDamages; return c; }

	extension(Entity entity) {
		public HealthComponent health { get { return (HealthComponent)entity.GetComponent(ComponentIndex<HealthComponent>.value); } }
		// Guards AddHealth, which throws if the entity already has a Health.
		public bool hasHealth { get { return entity.HasComponent(ComponentIndex<HealthComponent>.value); } }
		public Entity AddHealth(int newValue, List<Damage> newDamages) { return entity.AddComponent(ComponentIndex<HealthComponent>.value, Create(newValue, newDamages)); }
		// Adds when Health is absent; otherwise the replace path fires, and groups see the old
		// component removed and the new one added.
		public Entity ReplaceHealth(int newValue, List<Damage> newDamages) { return entity.ReplaceComponent(ComponentIndex<HealthComponent>.value, Create(newValue, newDamages)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherHealth;

	public static IMatcher Health { get { return _matcherHealth ?? (_matcherHealth = Matcher.AllOf(ComponentIndex<HealthComponent>.value)); } }
}
