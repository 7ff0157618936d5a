// Generated code, in the Entitas code generator's shape: the Gold component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class GoldComponentGeneratedExtension {
	static GoldComponent Create(int newValue) { var c = new GoldComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public GoldComponent gold { get { return (GoldComponent)entity.GetComponent(ComponentIndex<GoldComponent>.value); } }
		public bool hasGold { get { return entity.HasComponent(ComponentIndex<GoldComponent>.value); } }
		public Entity AddGold(int newValue) { return entity.AddComponent(ComponentIndex<GoldComponent>.value, Create(newValue)); }
		public Entity ReplaceGold(int newValue) { return entity.ReplaceComponent(ComponentIndex<GoldComponent>.value, Create(newValue)); }
		public Entity RemoveGold() { return entity.RemoveComponent(ComponentIndex<GoldComponent>.value); }
	}
}

public partial class MetaMatcher {
	static IMatcher _matcherGold;

	public static IMatcher Gold { get { return _matcherGold ?? (_matcherGold = Matcher.AllOf(ComponentIndex<GoldComponent>.value)); } }
}
