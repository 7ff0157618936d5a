// Generated code, in the Entitas code generator's shape: the LastHit component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class LastHitComponentGeneratedExtension {
	/// <summary>
	/// Each call makes a new component holding only the given time.
	/// </summary>
	static LastHitComponent Create(float newTime) { var c = new LastHitComponent(); c.time = newTime; return c; }

	extension(Entity entity) {
		public LastHitComponent lastHit { get { return (LastHitComponent)entity.GetComponent(ComponentIndex<LastHitComponent>.value); } }
		public Entity AddLastHit(float newTime) { return entity.AddComponent(ComponentIndex<LastHitComponent>.value, Create(newTime)); }
	}

	extension(Pool pool) {
		// Expects at most one LastHit entity: null for none, an exception for two or more.
		public Entity lastHitEntity { get { return pool.GetGroup(GameMatcher.LastHit).GetSingleEntity(); } }
		// Returns null instead of throwing when no entity has a LastHit; with no Set or Replace on
		// the pool, that entity has to be built with AddLastHit.
		public LastHitComponent lastHit { get { var e = pool.lastHitEntity; return e == null ? null : e.lastHit; } }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherLastHit;

	public static IMatcher LastHit { get { return _matcherLastHit ?? (_matcherLastHit = Matcher.AllOf(ComponentIndex<LastHitComponent>.value)); } }
}
