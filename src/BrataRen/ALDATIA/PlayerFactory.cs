/*
 * Produces the player's PlayerData, either for a new game or from a saved JSON string. Both paths
 * start from the Data/player and Data/commander templates plus fresh buildings from the other
 * factories, so any field the save does not write keeps its template value. CreateDefault sets
 * starting values and the initial units. LoadFromSavedData overlays the saved fields, rebuilds
 * units and chests, and reconstructs building prices from the saved tiers. Both finish by giving
 * the player a generated guest name if none is set.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrataRen.Bounzy {
	public static class PlayerFactory {
		public static PlayerData CreateDefault() {
			//Reading data here
			TextAsset playerAsset = Resources.Load<TextAsset>("Data/player");
			TextAsset commanderAsset = Resources.Load<TextAsset>("Data/commander");

			PlayerData player = JsonConvert.DeserializeObject<PlayerData>(playerAsset.text);
			CommanderData commander = JsonConvert.DeserializeObject<CommanderData>(commanderAsset.text);
			player.stageLevel = 1;
			player.commander = commander;
			// The template's unit list is replaced, so the starting units come only from the size
			// loops below.
			player.commander.units = new List<UnitData>();
			player.commander.experience = 0;
			player.chests = new List<ChestData>();
			Debug.Log("Player JSON: " + playerAsset);
			Debug.Log("Commander JSON: " + commanderAsset);

			for (int i = 0; i < player.commander.experienceModifiers.Length; i++) {
				Debug.Log(player.commander.experienceModifiers[i]);
			}

			// Frontline units are added before backside ones, so the list holds all frontline
			// units first.
			for (int i = 0; i < player.commander.initialFrontlineSize; i++) {
				player.commander.units.Add(UnitFactory.CreateBaseUnit(UnitType.Frontline));
			}
			for (int i = 0; i < player.commander.initialBacksideSize; i++) {
				player.commander.units.Add(UnitFactory.CreateBaseUnit(UnitType.Backside));
			}
			player.commander.position = new Vector3(0, -10.5f, 0);
			player.commander.barracks = BarracksFactory.CreateNew();
			player.commander.forge = ForgeFactory.CreateNew();
			player.commander.wall = WallFactory.CreateNew();
			player.commander.magicWell = MagicWellFactory.CreateNew();
			player.tutorials = TutorialFactory.Create();
			player.didIAP = false;
			player.canSeeAds = false;
			player.tournamentPlayerName = UpdateTournamentName(player);

			return player;
		}

		public static PlayerData LoadFromSavedData(string json) {
			Debug.Log("Loading from save data: " + json);
			TextAsset playerAsset = Resources.Load<TextAsset>("Data/player");
			TextAsset commanderAsset = Resources.Load<TextAsset>("Data/commander");
			
			PlayerData player = JsonConvert.DeserializeObject<PlayerData>(playerAsset.text);
			CommanderData commander = JsonConvert.DeserializeObject<CommanderData>(commanderAsset.text);
			PlayerSaveData playerSaveData = JsonConvert.DeserializeObject<PlayerSaveData>(json);
			player.commander = commander;

			player.stageLevel = playerSaveData.stageLevel;
			player.softCurrency = playerSaveData.softCurrency;
			player.hardCurrency = playerSaveData.hardCurrency;
			player.stars =  playerSaveData.stars;
			player.lastTournamentDay =  playerSaveData.lastTournamentDay;
			player.highestBadge =  playerSaveData.highestBadge;
			player.currentTournamentBadge =  playerSaveData.currentTournamentBadge;
			player.tournamentPlayerName = playerSaveData.tournamentPlayerName;
			player.didChangePlayerName = playerSaveData.didChangePlayerName;
			player.userGainedNewBadge = playerSaveData.userGainedNewBadge;
			player.currentTournamentEnded = playerSaveData.currentTournamentEnded;
			player.previousStageIndex = playerSaveData.previousStageIndex;
			player.didIAP = playerSaveData.didIAP;
			player.canSeeAds = playerSaveData.canSeeAds;

			player.commander.level = playerSaveData.level;
			player.commander.experience = playerSaveData.experience;
			player.commander.position = new Vector3(0, -10.5f, 0);
			player.commander.barracks = BarracksFactory.CreateNew();
			player.commander.forge = ForgeFactory.CreateNew();
			player.commander.wall = WallFactory.CreateNew();
			player.commander.magicWell = MagicWellFactory.CreateNew();
			player.tutorials = TutorialFactory.Create();

			player.commander.barracks.currentTier = playerSaveData.barracksTier;
			player.commander.forge.currentTier = playerSaveData.forgeTier;
			player.commander.forge.unitPower = playerSaveData.forgeUnitPower;
			// Tiers come from the save, but each price is the template price plus one
			// priceGainPerLevel per tier above 1: base 100, gain 50 and tier 3 give 200.
			player.commander.forge.price += (playerSaveData.forgeTier - 1) * player.commander.forge.priceGainPerLevel;
			player.commander.wall.currentTier = playerSaveData.wallTier;
			player.commander.wall.health = playerSaveData.wallHealth;
			player.commander.wall.price += (playerSaveData.wallTier - 1) * player.commander.wall.priceGainPerLevel;
			player.commander.magicWell.currentTier = playerSaveData.magicWellTier;
			// The magic well starts at tier 0, so its tier is floored at 0 before multiplying, and
			// tiers 0 and 1 both add nothing.
			player.commander.magicWell.price += Mathf.Max(playerSaveData.magicWellTier - 1, 0) * player.commander.magicWell.priceGainPerLevel;
			// Units are rebuilt through UnitFactory from each saved type and id only.
			player.commander.units = new List<UnitData>();
			player.chests = new List<ChestData> ();
			for(int i = 0; i < playerSaveData.units.Length; i++) 
			{
				UnitData unitData = UnitFactory.CreateUnit(playerSaveData.units[i].type, playerSaveData.units[i].id);
				player.commander.units.Add(unitData);
			}

			// Completion flags are copied only where the save has an entry at the same position
			// with the same id. Otherwise the tutorial keeps its default state.
			for (int i = 0; i < player.tutorials.Length; i++) {
				if (i < playerSaveData.tutorials.Length) {
					if (player.tutorials [i].id.Equals (playerSaveData.tutorials [i].id)) {
						player.tutorials [i].isCompleted = playerSaveData.tutorials [i].isCompleted;
					}
				}
				
			}
			// A null chests array is treated as empty, so the loop below runs zero times.
			if (playerSaveData.chests == null) {
				playerSaveData.chests = new ChestSaveData[0];
			}
			for (int i = 0 ; i < playerSaveData.chests.Length ; i ++) {
				ChestData chest = new ChestData ();
				chest.softCurrency = playerSaveData.chests [i].softCurrency;
				chest.hardCurrency = playerSaveData.chests [i].hardCurrency;
				chest.earnedStage = playerSaveData.chests [i].earnedStage;
				player.chests.Add (chest);

			}

			player.tournamentPlayerName = UpdateTournamentName(player);

			return player;
		}

		/// <summary>
		/// Keeps an existing name and replaces an empty or null one with Guest plus a Random.Range
		/// number. The int form of Range excludes the upper bound, so the largest possible number
		/// is 9435429.
		/// </summary>
		static string UpdateTournamentName(PlayerData player){
			if (string.IsNullOrEmpty (player.tournamentPlayerName)) {
				return "Guest" + Random.Range (1984840, 9435430);
			} else {
				return player.tournamentPlayerName;
			}
		}
	}
}
