/*
 * Value struct holding a player's saved state: stage progress, currencies, commander, stars,
 * tutorials, tournament progress and name, purchase and ad flags, and chests.
 */
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
	public struct PlayerData
	{
		//Progress
		public int stageLevel;
		public int softCurrency;

		//Premium Currency
		public int hardCurrency;

		//Commander
		public CommanderData commander;
		public int previousStageIndex;

		//Stars (aka. Trophies)
		public int stars;

		//Tutorial
		public TutorialData[] tutorials;

		//Tournament
		public int lastTournamentDay;
		public int highestBadge;
		public int currentTournamentBadge;
		public string tournamentPlayerName;
		public bool didChangePlayerName;
		public int userGainedNewBadge;
		public int currentTournamentEnded;

		public bool didIAP;

		//Ads
		public bool canSeeAds;
		
		/// <summary>
		/// Null in a default struct, like tutorials and the commander's units, so create it before
		/// adding chests.
		/// </summary>
		public List<ChestData> chests;
	};
}
