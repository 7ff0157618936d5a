// Generated code, in the Entitas code generator's shape: the Score component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class ScoreComponentGeneratedExtension {
	static ScoreComponent Create(int newValue) { var c = new ScoreComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public ScoreComponent score { get { return (ScoreComponent)entity.GetComponent(ComponentIndex<ScoreComponent>.value); } }
		public bool hasScore { get { return entity.HasComponent(ComponentIndex<ScoreComponent>.value); } }
		public Entity AddScore(int newValue) { return entity.AddComponent(ComponentIndex<ScoreComponent>.value, Create(newValue)); }
		public Entity ReplaceScore(int newValue) { return entity.ReplaceComponent(ComponentIndex<ScoreComponent>.value, Create(newValue)); }
		public Entity RemoveScore() { return entity.RemoveComponent(ComponentIndex<ScoreComponent>.value); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherScore;

	public static IMatcher Score { get { return _matcherScore ?? (_matcherScore = Matcher.AllOf(ComponentIndex<ScoreComponent>.value)); } }
}
