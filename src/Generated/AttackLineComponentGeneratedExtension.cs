// Generated code, in the Entitas code generator's shape: the AttackLine component's accessors.

using BrataRen.Bounzy;
using Entitas;

/// <summary>
/// Lets code read and add the AttackLine component, which carries an AttackLineController, by its
/// component index.
/// </summary>
public static class AttackLineComponentGeneratedExtension {
	/// <summary>
	/// Every add wraps the controller in a new component.
	/// </summary>
	static AttackLineComponent Create(AttackLineController newController) { var c = new AttackLineComponent(); c.controller = newController; return c; }

	extension(Entity entity) {
		public AttackLineComponent attackLine { get { return (AttackLineComponent)entity.GetComponent(ComponentIndex<AttackLineComponent>.value); } }
		public Entity AddAttackLine(AttackLineController newController) { return entity.AddComponent(ComponentIndex<AttackLineComponent>.value, Create(newController)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherAttackLine;

	/// <summary>
	/// Built on first use and cached in the static field for every later call.
	/// </summary>
	public static IMatcher AttackLine { get { return _matcherAttackLine ?? (_matcherAttackLine = Matcher.AllOf(ComponentIndex<AttackLineComponent>.value)); } }
}
