// Generated code, in the Entitas code generator's shape: the FingerDrag component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerDragComponentGeneratedExtension {
	static FingerDragComponent Create(Vector3 newPosition) { var c = new FingerDragComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public Entity AddFingerDrag(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerDragComponent>.value, Create(newPosition)); }
	}
}
