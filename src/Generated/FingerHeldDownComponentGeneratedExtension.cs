// Generated code, in the Entitas code generator's shape: the FingerHeldDown component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerHeldDownComponentGeneratedExtension {
	static FingerHeldDownComponent Create(Vector3 newPosition) { var c = new FingerHeldDownComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public FingerHeldDownComponent fingerHeldDown { get { return (FingerHeldDownComponent)entity.GetComponent(ComponentIndex<FingerHeldDownComponent>.value); } }
		public bool hasFingerHeldDown { get { return entity.HasComponent(ComponentIndex<FingerHeldDownComponent>.value); } }
		public Entity AddFingerHeldDown(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerHeldDownComponent>.value, Create(newPosition)); }
		public Entity ReplaceFingerHeldDown(Vector3 newPosition) { return entity.ReplaceComponent(ComponentIndex<FingerHeldDownComponent>.value, Create(newPosition)); }
		public Entity RemoveFingerHeldDown() { return entity.RemoveComponent(ComponentIndex<FingerHeldDownComponent>.value); }
	}
}

public partial class InputMatcher {
	static IMatcher _matcherFingerHeldDown;

	public static IMatcher FingerHeldDown { get { return _matcherFingerHeldDown ?? (_matcherFingerHeldDown = Matcher.AllOf(ComponentIndex<FingerHeldDownComponent>.value)); } }
}
