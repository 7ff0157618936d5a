// Generated code, in the Entitas code generator's shape: the FingerHeldUp component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerHeldUpComponentGeneratedExtension {
	static FingerHeldUpComponent Create(Vector3 newPosition) { var c = new FingerHeldUpComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public FingerHeldUpComponent fingerHeldUp { get { return (FingerHeldUpComponent)entity.GetComponent(ComponentIndex<FingerHeldUpComponent>.value); } }
		public bool hasFingerHeldUp { get { return entity.HasComponent(ComponentIndex<FingerHeldUpComponent>.value); } }
		public Entity AddFingerHeldUp(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerHeldUpComponent>.value, Create(newPosition)); }
		public Entity ReplaceFingerHeldUp(Vector3 newPosition) { return entity.ReplaceComponent(ComponentIndex<FingerHeldUpComponent>.value, Create(newPosition)); }
		public Entity RemoveFingerHeldUp() { return entity.RemoveComponent(ComponentIndex<FingerHeldUpComponent>.value); }
	}
}

public partial class InputMatcher {
	static IMatcher _matcherFingerHeldUp;

	public static IMatcher FingerHeldUp { get { return _matcherFingerHeldUp ?? (_matcherFingerHeldUp = Matcher.AllOf(ComponentIndex<FingerHeldUpComponent>.value)); } }
}
