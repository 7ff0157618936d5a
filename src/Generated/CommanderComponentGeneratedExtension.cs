// Generated code, in the Entitas code generator's shape: the Commander component's accessors.

using BrataRen.Bounzy;
using Entitas;

/// <summary>
/// Commander is a flag component with no data: an entity either has it or does not.
/// </summary>
public static class CommanderComponentGeneratedExtension {
	static readonly CommanderComponent commanderComponent = new CommanderComponent();

	extension(Entity entity) {
		public bool isCommander {
			get { return entity.HasComponent(ComponentIndex<CommanderComponent>.value); }
			// Only a change of state touches the entity; for example, setting true on an entity
			// already flagged does nothing.
			set { if (value != entity.isCommander) { if (value) entity.AddComponent(ComponentIndex<CommanderComponent>.value, commanderComponent); else entity.RemoveComponent(ComponentIndex<CommanderComponent>.value); } }
		}
		// Fluent form of the setter that returns the entity for chaining.
		public Entity IsCommander(bool value) { entity.isCommander = value; return entity; }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherCommander;

	public static IMatcher Commander { get { return _matcherCommander ?? (_matcherCommander = Matcher.AllOf(ComponentIndex<CommanderComponent>.value)); } }
}
