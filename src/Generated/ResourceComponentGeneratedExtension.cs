// Generated code, in the Entitas code generator's shape: the Resource component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class ResourceComponentGeneratedExtension {
	/// <summary>
	/// Stores the name string as passed, including null.
	/// </summary>
	static ResourceComponent Create(string newName) { var c = new ResourceComponent(); c.name = newName; return c; }

	extension(Entity entity) {
		public ResourceComponent resource { get { return (ResourceComponent)entity.GetComponent(ComponentIndex<ResourceComponent>.value); } }
		// Only adds; a second call on the same entity throws because there is no replace here.
		public Entity AddResource(string newName) { return entity.AddComponent(ComponentIndex<ResourceComponent>.value, Create(newName)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherResource;

	/// <summary>
	/// Lazily built once and then reused.
	/// </summary>
	public static IMatcher Resource { get { return _matcherResource ?? (_matcherResource = Matcher.AllOf(ComponentIndex<ResourceComponent>.value)); } }
}
