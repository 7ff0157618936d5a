// Generated code, in the Entitas code generator's shape: the FingerSwipe component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerSwipeComponentGeneratedExtension {
	static FingerSwipeComponent Create(Vector3 newPosition) { var c = new FingerSwipeComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public Entity AddFingerSwipe(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerSwipeComponent>.value, Create(newPosition)); }
	}
}
