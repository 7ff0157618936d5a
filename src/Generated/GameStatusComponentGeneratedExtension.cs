// Generated code, in the Entitas code generator's shape: the GameStatus component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class GameStatusComponentGeneratedExtension {
	static GameStatusComponent Create(GameStatus newValue) { var c = new GameStatusComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public GameStatusComponent gameStatus { get { return (GameStatusComponent)entity.GetComponent(ComponentIndex<GameStatusComponent>.value); } }
		// Check this before AddGameStatus, which throws when the entity already has one.
		public bool hasGameStatus { get { return entity.HasComponent(ComponentIndex<GameStatusComponent>.value); } }
		public Entity AddGameStatus(GameStatus newValue) { return entity.AddComponent(ComponentIndex<GameStatusComponent>.value, Create(newValue)); }
		public Entity ReplaceGameStatus(GameStatus newValue) { return entity.ReplaceComponent(ComponentIndex<GameStatusComponent>.value, Create(newValue)); }
	}

	extension(Pool pool) {
		// Gives null when no entity has a status and throws when two do, since the group is read
		// as a single entity.
		public Entity gameStatusEntity { get { return pool.GetGroup(GameMatcher.GameStatus).GetSingleEntity(); } }
		public GameStatusComponent gameStatus { get { var e = pool.gameStatusEntity; return e == null ? null : e.gameStatus; } }
		// True only once some entity carries a GameStatus; reading it never creates one.
		public bool hasGameStatus { get { return pool.gameStatusEntity != null; } }
		// Adds a new entity on every call, so calling it while hasGameStatus is true leaves two
		// and makes the getters above throw.
		public Entity SetGameStatus(GameStatus newValue) { return pool.CreateEntity().AddGameStatus(newValue); }
		// Creates the entity on first use, then swaps the component on that same entity, which
		// groups see as a removal followed by an addition.
		public Entity ReplaceGameStatus(GameStatus newValue) { var e = pool.gameStatusEntity; return e == null ? pool.SetGameStatus(newValue) : e.ReplaceGameStatus(newValue); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherGameStatus;

	public static IMatcher GameStatus { get { return _matcherGameStatus ?? (_matcherGameStatus = Matcher.AllOf(ComponentIndex<GameStatusComponent>.value)); } }
}
