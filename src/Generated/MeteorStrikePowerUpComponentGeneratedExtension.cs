// Generated code, in the Entitas code generator's shape: the MeteorStrikePowerUp component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class MeteorStrikePowerUpComponentGeneratedExtension {
	/// <summary>
	/// A single data-less instance is shared by every flagged entity.
	/// </summary>
	static readonly MeteorStrikePowerUpComponent meteorStrikePowerUpComponent = new MeteorStrikePowerUpComponent();

	extension(Entity entity) {
		public bool isMeteorStrikePowerUp {
			get { return entity.HasComponent(ComponentIndex<MeteorStrikePowerUpComponent>.value); }
			// Only acts when the value changes. Setting true twice adds once, and setting false on
			// an unflagged entity does nothing, so neither call throws.
			set { if (value != entity.isMeteorStrikePowerUp) { if (value) entity.AddComponent(ComponentIndex<MeteorStrikePowerUpComponent>.value, meteorStrikePowerUpComponent); else entity.RemoveComponent(ComponentIndex<MeteorStrikePowerUpComponent>.value); } }
		}
		// Chainable form of the setter; it returns the same entity.
		public Entity IsMeteorStrikePowerUp(bool value) { entity.isMeteorStrikePowerUp = value; return entity; }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherMeteorStrikePowerUp;

	public static IMatcher MeteorStrikePowerUp { get { return _matcherMeteorStrikePowerUp ?? (_matcherMeteorStrikePowerUp = Matcher.AllOf(ComponentIndex<MeteorStrikePowerUpComponent>.value)); } }
}
