// Generated code, in the Entitas code generator's shape: the Ghost component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class GhostComponentGeneratedExtension {

	extension(Entity entity) {
		public GhostComponent ghost { get { return (GhostComponent)entity.GetComponent(ComponentIndex<GhostComponent>.value); } }
		public bool hasGhost { get { return entity.HasComponent(ComponentIndex<GhostComponent>.value); } }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherGhost;

	public static IMatcher Ghost { get { return _matcherGhost ?? (_matcherGhost = Matcher.AllOf(ComponentIndex<GhostComponent>.value)); } }
}
