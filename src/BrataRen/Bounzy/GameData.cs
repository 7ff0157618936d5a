namespace BrataRen.Bounzy
{
	// The whole game state, kept in the framework context as game_context/game_data.
	public class GameData
	{
		public PlayerData player;
		public HeroUnitData[] heroUnits;
		// Null outside a match.
		public WorldData world;
	}
}
