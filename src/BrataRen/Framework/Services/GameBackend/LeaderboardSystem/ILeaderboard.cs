/*
 * Leaderboard contract: Update overloads take callbacks and optionally an index and an around-me
 * flag, SetScore submits a score with a status id and a display name, and Rankings exposes a list.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.LeaderboardSystem {


	public interface ILeaderboard {
		string Name {get; set;}
		void Update( Action onSuccess, Action<GameBackendServiceException> onError );
		void Update( Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex );
		void Update( Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex, bool isAroundMeLeaderboard );
		void SetScore(int score, int statusID, string displayName, Action onSuccess, Action<GameBackendServiceException> onError);

		List<Ranking> Rankings { get; }
	}

}
