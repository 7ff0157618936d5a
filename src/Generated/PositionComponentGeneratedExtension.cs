// Generated code, in the Entitas code generator's shape: the Position component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class PositionComponentGeneratedExtension {
	/// <summary>
	/// Each call makes a new component, so a replaced one is never mutated.
	/// </summary>
	static PositionComponent Create(Vector3 newValue) { var c = new PositionComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public PositionComponent position { get { return (PositionComponent)entity.GetComponent(ComponentIndex<PositionComponent>.value); } }
		public Entity AddPosition(Vector3 newValue) { return entity.AddComponent(ComponentIndex<PositionComponent>.value, Create(newValue)); }
		// Adds when the position is missing and otherwise replaces it; groups see a removal then
		// an addition.
		public Entity ReplacePosition(Vector3 newValue) { return entity.ReplaceComponent(ComponentIndex<PositionComponent>.value, Create(newValue)); }
		// Throws when the entity has no position, so check with GetComponent or HasComponent
		// first.
		public Entity RemovePosition() { return entity.RemoveComponent(ComponentIndex<PositionComponent>.value); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherPosition;

	/// <summary>
	/// Cached after the first read and shared by every Position group.
	/// </summary>
	public static IMatcher Position { get { return _matcherPosition ?? (_matcherPosition = Matcher.AllOf(ComponentIndex<PositionComponent>.value)); } }
}
