// Generated code, in the Entitas code generator's shape: the Speed component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class SpeedComponentGeneratedExtension {
	/// <summary>
	/// The speed is an int stored as given, with no range check.
	/// </summary>
	static SpeedComponent Create(int newValue) { var c = new SpeedComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public SpeedComponent speed { get { return (SpeedComponent)entity.GetComponent(ComponentIndex<SpeedComponent>.value); } }
		// Only adds; calling it twice on the same entity throws.
		public Entity AddSpeed(int newValue) { return entity.AddComponent(ComponentIndex<SpeedComponent>.value, Create(newValue)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherSpeed;

	/// <summary>
	/// Built on first read and then reused.
	/// </summary>
	public static IMatcher Speed { get { return _matcherSpeed ?? (_matcherSpeed = Matcher.AllOf(ComponentIndex<SpeedComponent>.value)); } }
}
