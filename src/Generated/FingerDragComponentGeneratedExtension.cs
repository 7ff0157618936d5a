// Generated code, in the Entitas code generator's shape: the FingerDrag component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerDragComponentGeneratedExtension {
	static FingerDragComponent Create(Vector3 newPosition) { var c = new FingerDragComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public FingerDragComponent fingerDrag { get { return (FingerDragComponent)entity.GetComponent(ComponentIndex<FingerDragComponent>.value); } }
		public bool hasFingerDrag { get { return entity.HasComponent(ComponentIndex<FingerDragComponent>.value); } }
		public Entity AddFingerDrag(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerDragComponent>.value, Create(newPosition)); }
		public Entity ReplaceFingerDrag(Vector3 newPosition) { return entity.ReplaceComponent(ComponentIndex<FingerDragComponent>.value, Create(newPosition)); }
		public Entity RemoveFingerDrag() { return entity.RemoveComponent(ComponentIndex<FingerDragComponent>.value); }
	}
}

public partial class InputMatcher {
	static IMatcher _matcherFingerDrag;

	public static IMatcher FingerDrag { get { return _matcherFingerDrag ?? (_matcherFingerDrag = Matcher.AllOf(ComponentIndex<FingerDragComponent>.value)); } }
}
