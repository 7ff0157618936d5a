using System;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.GameBackend.LeaderboardSystem;

namespace BrataRen.ALDATIA
{
	// One tournament board on the game's server: a period (offset 0 this week, 1 last week), as the top list or as the
	// rows around the player (ranking). social (friends only) is never asked for.
	public class TournamentLeaderboard
	{
		public event Action OnFetch;
		public event Action OnFetchFail;

		private string _name;
		private int _offset;
		private bool _ranking;
		private ILeaderboard _data;
		private bool _loading;
		private bool _loaded;
		private TournamentUserData[] _rows = new TournamentUserData[0];

		public TournamentLeaderboard(string tournamentName, int offset, bool ranking, bool social)
		{
			_name = tournamentName;
			_offset = offset;
			_ranking = ranking;
		}

		public void Fetch()
		{
			_loading = true;
			_loaded = false;
			if (_data == null)
			{
				GameServices.GetBackendService().GetLeaderboard(_name, OnLeaderboard, OnFail, _offset, _ranking);
			}
			else
			{
				Refresh();
			}
		}

		// Asks again for a board already had, without the loading state.
		public void Refresh()
		{
			if (_data != null)
			{
				_data.Update(OnUpdate, OnFail, _offset, _ranking);
			}
		}

		public bool IsLoading()
		{
			return _loading;
		}

		public bool IsLoaded()
		{
			return _loaded;
		}

		public bool HasLeaderboard()
		{
			return _data != null;
		}

		public ILeaderboard GetData()
		{
			return _data;
		}

		public TournamentUserData[] GetLeaderboard()
		{
			return _rows;
		}

		public TournamentUserData GetPlayer()
		{
			return Array.Find(_rows, row => row.IsItMe);
		}

		// 0 when the player is not on the board.
		public int GetRank()
		{
			TournamentUserData player = GetPlayer();
			return player != null ? player.Rank : 0;
		}

		private void OnLeaderboard(ILeaderboard data)
		{
			_data = data;
			OnUpdate();
		}

		// Stars are the score and the badge is the status sent with it.
		private void OnUpdate()
		{
			_rows = _data.Rankings.ConvertAll(r => new TournamentUserData(r.displayName, r.rank, r.score, r.statusID, r.isCurrentUser)).ToArray();
			_loading = false;
			_loaded = true;
			OnFetch?.Invoke();
		}

		private void OnFail(GameBackendServiceException exception)
		{
			_loading = false;
			OnFetchFail?.Invoke();
		}
	}
}
