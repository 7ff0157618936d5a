// Generated code, in the Entitas code generator's shape: the View component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class ViewComponentGeneratedExtension {
	/// <summary>
	/// Stores the controller reference given, including null.
	/// </summary>
	static ViewComponent Create(ViewController newController) { var c = new ViewComponent(); c.controller = newController; return c; }

	extension(Entity entity) {
		public ViewComponent view { get { return (ViewComponent)entity.GetComponent(ComponentIndex<ViewComponent>.value); } }
		// Test this before AddView, which throws on an entity that already has a view.
		public bool hasView { get { return entity.HasComponent(ComponentIndex<ViewComponent>.value); } }
		// With no replace or remove here, a second view on the same entity needs Entity calls
		// directly.
		public Entity AddView(ViewController newController) { return entity.AddComponent(ComponentIndex<ViewComponent>.value, Create(newController)); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherView;

	public static IMatcher View { get { return _matcherView ?? (_matcherView = Matcher.AllOf(ComponentIndex<ViewComponent>.value)); } }
}
