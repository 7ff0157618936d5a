// Generated code, in the Entitas code generator's shape: the FingerHeldDown component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerHeldDownComponentGeneratedExtension {
	static FingerHeldDownComponent Create(Vector3 newPosition) { var c = new FingerHeldDownComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public Entity AddFingerHeldDown(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerHeldDownComponent>.value, Create(newPosition)); }
	}
}
