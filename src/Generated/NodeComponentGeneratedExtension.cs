// Generated code, in the Entitas code generator's shape: the Node component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class NodeComponentGeneratedExtension {
	/// <summary>
	/// Each call builds a new component from the given origin.
	/// </summary>
	static NodeComponent Create(Vector2 newOrigin) { var c = new NodeComponent(); c.origin = newOrigin; return c; }

	extension(Entity entity) {
		public NodeComponent node { get { return (NodeComponent)entity.GetComponent(ComponentIndex<NodeComponent>.value); } }
		public Entity AddNode(Vector2 newOrigin) { return entity.AddComponent(ComponentIndex<NodeComponent>.value, Create(newOrigin)); }
		// Adds the node if missing and otherwise replaces it, which groups report as a removal
		// then an addition.
		public Entity ReplaceNode(Vector2 newOrigin) { return entity.ReplaceComponent(ComponentIndex<NodeComponent>.value, Create(newOrigin)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherNode;

	/// <summary>
	/// Built once and cached, so all node groups share this matcher.
	/// </summary>
	public static IMatcher Node { get { return _matcherNode ?? (_matcherNode = Matcher.AllOf(ComponentIndex<NodeComponent>.value)); } }
}
