// Generated code, in the Entitas code generator's shape: the LastHit component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class LastHitComponentGeneratedExtension {
	static LastHitComponent Create(float newTime) { var c = new LastHitComponent(); c.time = newTime; return c; }

	extension(Entity entity) {
		public LastHitComponent lastHit { get { return (LastHitComponent)entity.GetComponent(ComponentIndex<LastHitComponent>.value); } }
		public bool hasLastHit { get { return entity.HasComponent(ComponentIndex<LastHitComponent>.value); } }
		public Entity AddLastHit(float newTime) { return entity.AddComponent(ComponentIndex<LastHitComponent>.value, Create(newTime)); }
		public Entity ReplaceLastHit(float newTime) { return entity.ReplaceComponent(ComponentIndex<LastHitComponent>.value, Create(newTime)); }
		public Entity RemoveLastHit() { return entity.RemoveComponent(ComponentIndex<LastHitComponent>.value); }
	}

	extension(Pool pool) {
		public Entity lastHitEntity { get { return pool.GetGroup(GameMatcher.LastHit).GetSingleEntity(); } }
		public LastHitComponent lastHit { get { var e = pool.lastHitEntity; return e == null ? null : e.lastHit; } }
		public bool hasLastHit { get { return pool.lastHitEntity != null; } }
		public Entity SetLastHit(float newTime) { return pool.CreateEntity().AddLastHit(newTime); }
		public Entity ReplaceLastHit(float newTime) { var e = pool.lastHitEntity; return e == null ? pool.SetLastHit(newTime) : e.ReplaceLastHit(newTime); }
		public void RemoveLastHit() { pool.DestroyEntity(pool.lastHitEntity); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherLastHit;

	public static IMatcher LastHit { get { return _matcherLastHit ?? (_matcherLastHit = Matcher.AllOf(ComponentIndex<LastHitComponent>.value)); } }
}
