// Generated code, in the Entitas code generator's shape: the MageAnimation component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class MageAnimationComponentGeneratedExtension {
	/// <summary>
	/// Stores the string as given, so null or empty values go through unchecked.
	/// </summary>
	static MageAnimationComponent Create(string newValue) { var c = new MageAnimationComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public MageAnimationComponent mageAnimation { get { return (MageAnimationComponent)entity.GetComponent(ComponentIndex<MageAnimationComponent>.value); } }
		// Only adds; a second call on the same entity throws because no replace exists here.
		public Entity AddMageAnimation(string newValue) { return entity.AddComponent(ComponentIndex<MageAnimationComponent>.value, Create(newValue)); }
	}
}

public partial class CommonMatcher {
	static IMatcher _matcherMageAnimation;

	/// <summary>
	/// Lives on CommonMatcher, not GameMatcher; the matcher is built on first read and then reused.
	/// </summary>
	public static IMatcher MageAnimation { get { return _matcherMageAnimation ?? (_matcherMageAnimation = Matcher.AllOf(ComponentIndex<MageAnimationComponent>.value)); } }
}
