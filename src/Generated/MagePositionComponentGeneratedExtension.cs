// Generated code, in the Entitas code generator's shape: the MagePosition component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class MagePositionComponentGeneratedExtension {
	/// <summary>
	/// Position and duration are always set together, so changing one means replacing both.
	/// </summary>
	static MagePositionComponent Create(Vector3 newPosition, float newDuration) { var c = new MagePositionComponent(); c.position = newPosition; c.duration = newDuration; return c; }

	extension(Entity entity) {
		public MagePositionComponent magePosition { get { return (MagePositionComponent)entity.GetComponent(ComponentIndex<MagePositionComponent>.value); } }
		public Entity AddMagePosition(Vector3 newPosition, float newDuration) { return entity.AddComponent(ComponentIndex<MagePositionComponent>.value, Create(newPosition, newDuration)); }
		// Adds when absent; otherwise it swaps in a new object, which groups see as the old one
		// removed and the new one added.
		public Entity ReplaceMagePosition(Vector3 newPosition, float newDuration) { return entity.ReplaceComponent(ComponentIndex<MagePositionComponent>.value, Create(newPosition, newDuration)); }
	}

	extension(Pool pool) {
		// Reads the one entity matching CommonMatcher.MagePosition: null for none, an exception
		// for two or more.
		public Entity magePositionEntity { get { return pool.GetGroup(CommonMatcher.MagePosition).GetSingleEntity(); } }
		public MagePositionComponent magePosition { get { var e = pool.magePositionEntity; return e == null ? null : e.magePosition; } }
		// Always creates another entity, so use it only when none has a MagePosition yet.
		public Entity SetMagePosition(Vector3 newPosition, float newDuration) { return pool.CreateEntity().AddMagePosition(newPosition, newDuration); }
		// Example: with no such entity, the first call creates one; a second call with a new
		// position replaces that entity's component.
		public Entity ReplaceMagePosition(Vector3 newPosition, float newDuration) { var e = pool.magePositionEntity; return e == null ? pool.SetMagePosition(newPosition, newDuration) : e.ReplaceMagePosition(newPosition, newDuration); }
	}
}

public partial class CommonMatcher {
	static IMatcher _matcherMagePosition;

	public static IMatcher MagePosition { get { return _matcherMagePosition ?? (_matcherMagePosition = Matcher.AllOf(ComponentIndex<MagePositionComponent>.value)); } }
}
