/*
 * Assembles a new GameData from the player and the hero units that PlayerUtils and HeroUnitUtils
 * load.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
    public static class GameFactory
    {
        public static GameData Create()
        {
            GameData data = new GameData();
            data.player = PlayerUtils.Load();
            data.heroUnits = HeroUnitUtils.Load();
            return data;

        }
    }
}
