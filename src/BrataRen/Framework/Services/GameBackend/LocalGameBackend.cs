// Stands in for the game's server: one local player, signed in as the app starts; its name, scores and data are kept in memory for the run.
using System;
using System.Collections.Generic;
using BrataRen.Framework.Services.GameBackend.LeaderboardSystem;
using BrataRen.Framework.Services.GameBackend.PlayerProfile;
using BrataRen.Framework.Services.GameBackend.Social;

namespace BrataRen.Framework.Services.GameBackend
{
	/// <summary>
	/// Every callback runs before the call returns, and onError is only called by
	/// SyncDataWithFacebookAuth and by SetScore while scoreRefusal is set.
	/// </summary>
	public class LocalGameBackend : IGameBackendService, IService
	{
		// Added to the device clock; a test moves it on to end the week.
		public TimeSpan clockOffset;
		// What the server answers a score with while a test has it refuse them.
		public GameBackendServiceException scoreRefusal;

		/// <summary>
		/// Null until SetDisplayName or a SetScore sets it; every ranking row shows whatever it
		/// holds at read time.
		/// </summary>
		private string _displayName;
		// The player's score and status per leaderboard and week.
		private readonly Dictionary<string, Ranking> _scores = new Dictionary<string, Ranking>();
		/// <summary>
		/// Keyed "namespace/key": Namespace "save" and key "level" give "save/level"; a null
		/// namespace gives "/level".
		/// </summary>
		private readonly Dictionary<string, string> _data = new Dictionary<string, string>();
		/// <summary>
		/// One combined delegate per event; only AUTHENTICATION_SUCCESS is ever invoked here.
		/// </summary>
		private readonly Dictionary<GameBackendServiceEvent, Action> _listeners = new Dictionary<GameBackendServiceEvent, Action>();
		private readonly ISocial _social = new SocialManager(new Mock());

		public bool IsAuthenticated { get; private set; }
		public string Namespace { get; set; }

		public void Awake()
		{
		}

		public void Start()
		{
			// Only listeners added before this point hear this sign-in; later ones hear only
			// further Authenticate calls.
			Authenticate(null, null);
		}

		public void Authenticate(Action onSuccess, Action<GameBackendServiceException> onError)
		{
			IsAuthenticated = true;
			// Listeners run before onSuccess; with none registered the lookup gives null and ?.
			// skips the call.
			_listeners.GetValueOrDefault(GameBackendServiceEvent.AUTHENTICATION_SUCCESS)?.Invoke();
			onSuccess?.Invoke();
		}

		public void IsPlayerActive(Action<bool, string> onSuccess, Action<GameBackendServiceException> onError)
		{
			// The player is always active, with an empty string as the second value.
			onSuccess(true, string.Empty);
		}

		public void AddListener(GameBackendServiceEvent anEvent, Action listener)
		{
			// Combining with a missing (null) entry gives just the listener; adding the same
			// listener twice makes it run twice per event.
			_listeners[anEvent] = _listeners.GetValueOrDefault(anEvent) + listener;
		}

		public void RemoveListener(GameBackendServiceEvent anEvent, Action listener)
		{
			// Removes the last matching entry; removing the only one stores null, which the invoke
			// at sign-in tolerates.
			_listeners[anEvent] = _listeners.GetValueOrDefault(anEvent) - listener;
		}

		public void GetData(string dataKey, Action<string, string> onSuccess, Action<GameBackendServiceException> onError)
		{
			// Uses the current Namespace and drops the namespace argument from the callback.
			GetData(dataKey, Namespace, (key, value, dataNamespace) => onSuccess(key, value), onError);
		}

		public void GetData(string dataKey, string dataNamespace, Action<string, string, string> onSuccess, Action<GameBackendServiceException> onError)
		{
			// A key never set gives a null value through onSuccess, not an error.
			onSuccess(dataKey, _data.GetValueOrDefault(dataNamespace + "/" + dataKey), dataNamespace);
		}

		public void SetData(string dataKey, string dataValue, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			SetData(dataKey, dataValue, Namespace, onSuccess, onError);
		}

		public void SetData(string dataKey, string dataValue, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			_data[dataNamespace + "/" + dataKey] = dataValue;
			onSuccess?.Invoke();
		}

		public void ClearData(string dataKey, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			ClearData(dataKey, Namespace, onSuccess, onError);
		}

		public void ClearData(string dataKey, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			// Clearing a missing key changes nothing and still reports success.
			_data.Remove(dataNamespace + "/" + dataKey);
			onSuccess?.Invoke();
		}

		// No Facebook sign-in reaches this server.
		public void SyncDataWithFacebookAuth(string accessToken, Action<Dictionary<string, string>> onSuccess, Action<GameBackendServiceException> onError)
		{
			onError?.Invoke(new GameBackendServiceException("No Facebook sign-in here."));
		}

		public void SetDisplayName(string displayName, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			SetDisplayName(displayName, false, onSuccess, onError);
		}

		// The only player's name is always unique.
		public void SetDisplayName(string displayName, bool shouldBeUnique, Action onSuccess, Action<GameBackendServiceException> onError)
		{
			_displayName = displayName;
			onSuccess?.Invoke();
		}

		public void GetPlayerProfileData(Action<PlayerProfileData> onSuccess, Action<GameBackendServiceException> onError)
		{
			// No country is stored, so the profile always says "N/A".
			onSuccess(new PlayerProfileData { Country = "N/A" });
		}

		public void GetLeaderboard(string leaderboardName, Action<ILeaderboard> onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex = 0, bool isAroundMeLeaderboard = false)
		{
			// A new Leaderboard per call, so each holds its own week index; Rankings is filled
			// before onSuccess gets it.
			Leaderboard leaderboard = new Leaderboard(this, leaderboardName);
			leaderboard.Update(() => onSuccess(leaderboard), onError, leaderboardIndex, isAroundMeLeaderboard);
		}

		public ISocial GetSocialManager()
		{
			return _social;
		}

		// Weeks start on Monday, as 1 Jan 0001 did. Index 1 is last week.
		private string Key(string leaderboardName, int leaderboardIndex)
		{
			// Days since 1 Jan 0001, integer-divided by 7, give the week number: day 738000 is
			// week 105428, so index 1 gives key "name/105427". Time is UTC plus clockOffset.
			return leaderboardName + "/" + ((DateTime.UtcNow + clockOffset).Ticks / TimeSpan.TicksPerDay / 7 - leaderboardIndex);
		}

		private class Leaderboard : ILeaderboard
		{
			private readonly LocalGameBackend _server;
			/// <summary>
			/// Remembered so the two-argument Update refreshes the same week.
			/// </summary>
			private int _index;

			public Leaderboard(LocalGameBackend server, string name)
			{
				_server = server;
				Name = name;
			}

			public string Name { get; set; }
			public List<Ranking> Rankings { get; private set; }

			public void Update(Action onSuccess, Action<GameBackendServiceException> onError)
			{
				Update(onSuccess, onError, _index, false);
			}

			public void Update(Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex)
			{
				Update(onSuccess, onError, leaderboardIndex, false);
			}

			// The local player is the only one here, so the top list and the rows around it are its row, or none.
			public void Update(Action onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex, bool isAroundMeLeaderboard)
			{
				_index = leaderboardIndex;
				// A fresh list each time; a list a caller kept from before is left unchanged.
				Rankings = new List<Ranking>();
				Ranking entry;
				if (_server._scores.TryGetValue(_server.Key(Name, _index), out entry))
				{
					// The rank is always 1, and the name is the current one, not the one sent with
					// the score.
					Rankings.Add(new Ranking { rank = 1, score = entry.score, statusID = entry.statusID, displayName = _server._displayName, isCurrentUser = true });
				}
				onSuccess?.Invoke();
			}

			// A score always goes to this week's board.
			public void SetScore(int score, int statusID, string displayName, Action onSuccess, Action<GameBackendServiceException> onError)
			{
				// Checked before storing, so a refused score leaves the board and the name
				// unchanged.
				if (_server.scoreRefusal != null)
				{
					onError?.Invoke(_server.scoreRefusal);
					return;
				}
				// Replaces any earlier score of this week, even a higher one; the stored row
				// carries no rank or name.
				_server._scores[_server.Key(Name, 0)] = new Ranking { score = score, statusID = statusID };
				_server._displayName = displayName;
				onSuccess?.Invoke();
			}
		}
	}
}
