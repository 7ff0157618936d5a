// Generated code, in the Entitas code generator's shape: the EnableFastForward component's accessors.

using BrataRen.Bounzy;
using Entitas;

/// <summary>
/// Fast forward is a pool-wide flag, on while some entity holds the data-less EnableFastForward
/// component.
/// </summary>
public static class EnableFastForwardComponentGeneratedExtension {
	static readonly EnableFastForwardComponent enableFastForwardComponent = new EnableFastForwardComponent();

	extension(Entity entity) {
		public bool isEnableFastForward {
			get { return entity.HasComponent(ComponentIndex<EnableFastForwardComponent>.value); }
			// Adds the shared instance or removes the component only when the state changes.
			set { if (value != entity.isEnableFastForward) { if (value) entity.AddComponent(ComponentIndex<EnableFastForwardComponent>.value, enableFastForwardComponent); else entity.RemoveComponent(ComponentIndex<EnableFastForwardComponent>.value); } }
		}
	}

	extension(Pool pool) {
		public Entity enableFastForwardEntity { get { return pool.GetGroup(GameMatcher.EnableFastForward).GetSingleEntity(); } }
		public bool enableFastForward {
			get { return pool.enableFastForwardEntity != null; }
			// Setting true with no flagged entity creates a new one, setting false destroys that
			// whole entity, and setting the current state does nothing.
			set { var e = pool.enableFastForwardEntity; if (value != (e != null)) { if (value) pool.CreateEntity().isEnableFastForward = true; else pool.DestroyEntity(e); } }
		}
	}
}

public partial class GameMatcher {
	static IMatcher _matcherEnableFastForward;

	/// <summary>
	/// Built once, lazily, then cached.
	/// </summary>
	public static IMatcher EnableFastForward { get { return _matcherEnableFastForward ?? (_matcherEnableFastForward = Matcher.AllOf(ComponentIndex<EnableFastForwardComponent>.value)); } }
}
