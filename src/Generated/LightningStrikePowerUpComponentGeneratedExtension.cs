// Generated code, in the Entitas code generator's shape: the LightningStrikePowerUp component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class LightningStrikePowerUpComponentGeneratedExtension {
	/// <summary>
	/// One shared instance serves every entity because the component carries no data; this file
	/// never writes to it.
	/// </summary>
	static readonly LightningStrikePowerUpComponent lightningStrikePowerUpComponent = new LightningStrikePowerUpComponent();

	extension(Entity entity) {
		public bool isLightningStrikePowerUp {
			get { return entity.HasComponent(ComponentIndex<LightningStrikePowerUpComponent>.value); }
			// Setting true when the flag is already there, or false when it is absent, does
			// nothing, which keeps AddComponent and RemoveComponent from throwing.
			set { if (value != entity.isLightningStrikePowerUp) { if (value) entity.AddComponent(ComponentIndex<LightningStrikePowerUpComponent>.value, lightningStrikePowerUpComponent); else entity.RemoveComponent(ComponentIndex<LightningStrikePowerUpComponent>.value); } }
		}
		// Returns the entity so calls can chain, as in
		// pool.CreateEntity().IsLightningStrikePowerUp(true).
		public Entity IsLightningStrikePowerUp(bool value) { entity.isLightningStrikePowerUp = value; return entity; }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherLightningStrikePowerUp;

	public static IMatcher LightningStrikePowerUp { get { return _matcherLightningStrikePowerUp ?? (_matcherLightningStrikePowerUp = Matcher.AllOf(ComponentIndex<LightningStrikePowerUpComponent>.value)); } }
}
