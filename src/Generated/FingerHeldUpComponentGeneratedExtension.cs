// Generated code, in the Entitas code generator's shape: the FingerHeldUp component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerHeldUpComponentGeneratedExtension {
	static FingerHeldUpComponent Create(Vector3 newPosition) { var c = new FingerHeldUpComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public Entity AddFingerHeldUp(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerHeldUpComponent>.value, Create(newPosition)); }
	}
}
