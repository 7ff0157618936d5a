// Generated code, in the Entitas code generator's shape: the Gold component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class GoldComponentGeneratedExtension {
	static GoldComponent Create(int newValue) { var c = new GoldComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public Entity AddGold(int newValue) { return entity.AddComponent(ComponentIndex<GoldComponent>.value, Create(newValue)); }
	}
}
