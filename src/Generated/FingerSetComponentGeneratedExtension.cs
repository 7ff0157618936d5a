// Generated code, in the Entitas code generator's shape: the FingerSet component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

/// <summary>
/// Builds and reads the FingerSet component. There is no Replace or Remove here, so a second
/// AddFingerSet on the same entity throws instead of overwriting.
/// </summary>
public static class FingerSetComponentGeneratedExtension {
	static FingerSetComponent Create(Vector3 newPosition) { var c = new FingerSetComponent(); c.position = newPosition; return c; }

	extension(Entity entity) {
		public FingerSetComponent fingerSet { get { return (FingerSetComponent)entity.GetComponent(ComponentIndex<FingerSetComponent>.value); } }
		public Entity AddFingerSet(Vector3 newPosition) { return entity.AddComponent(ComponentIndex<FingerSetComponent>.value, Create(newPosition)); }
	}
}

public partial class InputMatcher {
	static IMatcher _matcherFingerSet;

	/// <summary>
	/// Built on first read and then reused, so every caller shares one matcher over the FingerSet
	/// index.
	/// </summary>
	public static IMatcher FingerSet { get { return _matcherFingerSet ?? (_matcherFingerSet = Matcher.AllOf(ComponentIndex<FingerSetComponent>.value)); } }
}
