// Generated code, in the Entitas code generator's shape: the FingerDown component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class FingerDownComponentGeneratedExtension {
	static FingerDownComponent Create(Vector3 newPosition) { var c = new FingerDownComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public FingerDownComponent fingerDown { get { return (FingerDownComponent)entity.GetComponent(ComponentIndex<FingerDownComponent>.value); } }
		public bool hasFingerDown { get { return entity.HasComponent(ComponentIndex<FingerDownComponent>.value); } }
		public Entity AddFingerDown(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerDownComponent>.value, Create(newPosition)); }
		public Entity ReplaceFingerDown(Vector3 newPosition) { return entity.ReplaceComponent(ComponentIndex<FingerDownComponent>.value, Create(newPosition)); }
		public Entity RemoveFingerDown() { return entity.RemoveComponent(ComponentIndex<FingerDownComponent>.value); }
	}
}

public partial class InputMatcher {
	static IMatcher _matcherFingerDown;

	public static IMatcher FingerDown { get { return _matcherFingerDown ?? (_matcherFingerDown = Matcher.AllOf(ComponentIndex<FingerDownComponent>.value)); } }
}
