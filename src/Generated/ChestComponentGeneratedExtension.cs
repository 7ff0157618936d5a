// Generated code, in the Entitas code generator's shape: the Chest component's accessors.

using BrataRen.Bounzy;
using Entitas;

/// <summary>
/// Chest is a flag component with no data, set and tested through the isChest property.
/// </summary>
public static class ChestComponentGeneratedExtension {
	/// <summary>
	/// Because the component holds no data, one shared instance is added to every flagged entity.
	/// </summary>
	static readonly ChestComponent chestComponent = new ChestComponent();

	extension(Entity entity) {
		public bool isChest {
			get { return entity.HasComponent(ComponentIndex<ChestComponent>.value); }
			// Adds or removes only when the value changes, so setting the same value twice does
			// nothing.
			set { if (value != entity.isChest) { if (value) entity.AddComponent(ComponentIndex<ChestComponent>.value, chestComponent); else entity.RemoveComponent(ComponentIndex<ChestComponent>.value); } }
		}
		public Entity IsChest(bool value) { entity.isChest = value; return entity; }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherChest;

	public static IMatcher Chest { get { return _matcherChest ?? (_matcherChest = Matcher.AllOf(ComponentIndex<ChestComponent>.value)); } }
}
