// Generated code, in the Entitas code generator's shape: the FingerSwipe component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerSwipeComponentGeneratedExtension {
	static FingerSwipeComponent Create(Vector3 newPosition) { var c = new FingerSwipeComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public FingerSwipeComponent fingerSwipe { get { return (FingerSwipeComponent)entity.GetComponent(ComponentIndex<FingerSwipeComponent>.value); } }
		public bool hasFingerSwipe { get { return entity.HasComponent(ComponentIndex<FingerSwipeComponent>.value); } }
		public Entity AddFingerSwipe(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerSwipeComponent>.value, Create(newPosition)); }
		public Entity ReplaceFingerSwipe(Vector3 newPosition) { return entity.ReplaceComponent(ComponentIndex<FingerSwipeComponent>.value, Create(newPosition)); }
		public Entity RemoveFingerSwipe() { return entity.RemoveComponent(ComponentIndex<FingerSwipeComponent>.value); }
	}
}

public partial class InputMatcher {
	static IMatcher _matcherFingerSwipe;

	public static IMatcher FingerSwipe { get { return _matcherFingerSwipe ?? (_matcherFingerSwipe = Matcher.AllOf(ComponentIndex<FingerSwipeComponent>.value)); } }
}
