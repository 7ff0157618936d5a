/*
 * String keys for the game context, game data and store data entries; callers must use these exact
 * values.
 */
using UnityEngine;
using BrataRen.Framework.Services.GameBackend;

namespace BrataRen.ALDATIA
{
	public static class ContextKeys
	{
		public const string GAME_CONTEXT = "game_context";
		public const string GAME_DATA = "game_data";
		public const string STORE_DATA = "store_data";
	}
}
