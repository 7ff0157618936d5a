// Generated code, in the Entitas code generator's shape: the GameData component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class GameDataComponentGeneratedExtension {
	static GameDataComponent Create(Vector3 newValue) { var c = new GameDataComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public GameDataComponent gameData { get { return (GameDataComponent)entity.GetComponent(ComponentIndex<GameDataComponent>.value); } }
		public bool hasGameData { get { return entity.HasComponent(ComponentIndex<GameDataComponent>.value); } }
		public Entity AddGameData(Vector3 newValue) { return entity.AddComponent(ComponentIndex<GameDataComponent>.value, Create(newValue)); }
		public Entity ReplaceGameData(Vector3 newValue) { return entity.ReplaceComponent(ComponentIndex<GameDataComponent>.value, Create(newValue)); }
		public Entity RemoveGameData() { return entity.RemoveComponent(ComponentIndex<GameDataComponent>.value); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherGameData;

	public static IMatcher GameData { get { return _matcherGameData ?? (_matcherGameData = Matcher.AllOf(ComponentIndex<GameDataComponent>.value)); } }
}
