// Generated code, in the Entitas code generator's shape: the Shield component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class ShieldComponentGeneratedExtension {
	/// <summary>
	/// One data-less instance is shared by every shielded entity.
	/// </summary>
	static readonly ShieldComponent shieldComponent = new ShieldComponent();

	extension(Entity entity) {
		public bool isShield {
			get { return entity.HasComponent(ComponentIndex<ShieldComponent>.value); }
			// Acts only on a change, so repeated sets never throw. No GameMatcher entry exists for
			// Shield.
			set { if (value != entity.isShield) { if (value) entity.AddComponent(ComponentIndex<ShieldComponent>.value, shieldComponent); else entity.RemoveComponent(ComponentIndex<ShieldComponent>.value); } }
		}
		public Entity IsShield(bool value) { entity.isShield = value; return entity; }
	}
}
