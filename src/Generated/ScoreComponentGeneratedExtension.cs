// Generated code, in the Entitas code generator's shape: the Score component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class ScoreComponentGeneratedExtension {
	static ScoreComponent Create(int newValue) { var c = new ScoreComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public Entity AddScore(int newValue) { return entity.AddComponent(ComponentIndex<ScoreComponent>.value, Create(newValue)); }
	}
}
