/*
 * Tournament service contract covering availability and weekly checks, authentication, leaderboard
 * setup and refresh, session checks, player name and score changes, remaining time queries, and
 * current, last-week and rank leaderboards with the player's rank in each.
 */
using UnityEngine;

using BrataRen.Framework.Services;

public interface ITournamentService : IProvider, IService {
#region Methods

	bool IsTournamentAvailable();
	bool IsTournamentWeekly();
	void Authenticate();
	void PrepareLeaderBoards();
	void Refresh();
	void UpdatePlayerProfileData();
	void CheckForTournamentSession();
	void SetName(string playerName);
	void AddScore(int score);
	void SetScore(int score);
	int GetScore();
	int GetRemainingDayCount();
	int GetRemainingMinuteCount();
	TournamentUserData[] GetLeaderBoard();
	TournamentUserData[] GetLastWeekLeaderBoard();
	TournamentUserData[] GetRankLeaderBoard();
	int GetLastWeekLeaderBoardRank();
	int GetLeaderBoardRank();
	int GetRankLeaderBoardRank();
	TournamentUserData GetPlayerLastWeek();
#endregion
}
