// Generated code, in the Entitas code generator's shape: the Ghost component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class GhostComponentGeneratedExtension {
	static GhostComponent Create(bool newIsActive) { var c = new GhostComponent(); c.isActive = newIsActive; return c; }

	extension(Entity entity) {
		public GhostComponent ghost { get { return (GhostComponent)entity.GetComponent(ComponentIndex<GhostComponent>.value); } }
		public bool hasGhost { get { return entity.HasComponent(ComponentIndex<GhostComponent>.value); } }
		public Entity AddGhost(bool newIsActive) { return entity.AddComponent(ComponentIndex<GhostComponent>.value, Create(newIsActive)); }
		public Entity ReplaceGhost(bool newIsActive) { return entity.ReplaceComponent(ComponentIndex<GhostComponent>.value, Create(newIsActive)); }
		public Entity RemoveGhost() { return entity.RemoveComponent(ComponentIndex<GhostComponent>.value); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherGhost;

	public static IMatcher Ghost { get { return _matcherGhost ?? (_matcherGhost = Matcher.AllOf(ComponentIndex<GhostComponent>.value)); } }
}
