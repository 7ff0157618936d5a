// Generated code, in the Entitas code generator's shape: the GameData component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

public static class GameDataComponentGeneratedExtension {
	static GameDataComponent Create(Vector3 newValue) { var c = new GameDataComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public Entity AddGameData(Vector3 newValue) { return entity.AddComponent(ComponentIndex<GameDataComponent>.value, Create(newValue)); }
	}
}
