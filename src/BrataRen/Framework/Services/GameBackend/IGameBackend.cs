/*
 * Shared constants for the game backend and its GameSparks adapter, an authentication event enum,
 * and IGameBackendService, which joins the provider, authentication, persistence and
 * player-profile contracts with leaderboard fetching, a social manager and event listeners. The
 * constants cover adapter selection, context keys, GameSparks event names with their attribute and
 * response keys, leaderboard names, an invitation duration and local keys. Because they are const,
 * their values are compiled into every caller, so changing one requires rebuilding all code that
 * uses it.
 */
#region Description

#endregion

using UnityEngine;

using BrataRen.Framework.Services;

using BrataRen.Framework.Services.GameBackend.Authentication;
using BrataRen.Framework.Services.GameBackend.Persistency;
using BrataRen.Framework.Services.GameBackend.PlayerProfile;
using BrataRen.Framework.Services.GameBackend.Social;

using BrataRen.Framework.Services.GameBackend.LeaderboardSystem;

namespace BrataRen.Framework.Services.GameBackend {
	public static class Constants {
		/// <summary>
		/// Key for the adapter setting; the two ADAPTER_ constants below are the adapter names
		/// declared alongside it.
		/// </summary>
		public const string USED_ADAPTER = "gameBackendAdapter";

		public const string ADAPTER_MOCK = "Mock";
		public const string ADAPTER_GAMESPARKS = "Gamesparks";

		public const string LOG_WRITER_CATEGORY = "GameBackend";

		//Context Namespace
		public const string CONTEXT_NAMESPACE = "Context_GameBackend";

		//Context Keys
		public const string CONTEXT_ENABLE_PERSISTENCY = "ENABLE_PERSISTENCY";
		public const string CONTEXT_ENABLE_LEADERBOARD = "ENABLE_LEADERBOARD";
		public const string CONTEXT_ENABLE_PLAYER_PROFILE = "ENABLE_PLAYER_PROFILE";

		//GameSparks Events
		public const string GS_EVENT_SERVOGRAM_USER_ID_MAPPING = "mapUserWithServogram";
		/// <summary>
		/// Attribute name sent with the mapping event above.
		/// </summary>
		public const string GS_EVENT_SERVOGRAM_USER_ID_MAPPING_ATTR_SERVOGRAM_ID = "servogramUserID";

		/// <summary>
		/// The set and get events share the dataKey and dataValue attribute names below.
		/// </summary>
		public const string GS_EVENT_SET_GAME_DATA = "setGameData";
		public const string GS_EVENT_GET_GAME_DATA = "getGameData";
		public const string GS_EVENT_GAME_DATA_KEY = "dataKey";
		public const string GS_EVENT_GAME_DATA_VALUE = "dataValue";

		public const string GS_EVENT_SYNC_DATA_WITH_FACEBOOK_AUTH = "syncDataWithFacebookAuth";
		public const string GS_EVENT_SYNC_DATA_ACCESS_TOKEN = "accessToken";

		/// <summary>
		/// The isActive and reason strings below are this event's reply keys.
		/// </summary>
		public const string GS_EVENT_IS_PLAYER_ACTIVE = "isPlayerActive";
		public const string GS_EVENT_KEY_IS_PLAYER_ACTIVE = "isActive";
		public const string GS_EVENT_KEY_INACTIVE_REASON = "reason";

		public const string GS_EVENT_PLAYER_ID_KEY = "userId";

		public const string GS_EVENT_SET_SCORE = "setScoreFromClient";
		/// <summary>
		/// Same string as GS_EVENT_GET_LEADERBOARD_RESPONSE_SCORE_KEY; statusID and displayName are
		/// also repeated below, so those pairs compare equal.
		/// </summary>
		public const string GS_EVENT_SCORE_KEY = "score";
		public const string GS_EVENT_STATUS_ID_KEY = "statusID";

		public const string GS_EVENT_SET_DISPLAY_NAME = "setDisplayName";
		public const string GS_EVENT_DISPLAY_NAME_KEY = "displayName";
		public const string GS_EVENT_SHOULD_BE_UNIQUE_KEY = "shouldBeUnique";

		//Gamesparks leaderboard names
		public const string GS_LB_GLOBAL_OVERALL_RESET_DAILY = "global_overall_resetDaily";
		/// <summary>
		/// Weekly global boards; the local set below repeats these three names with local_ in place
		/// of global_.
		/// </summary>
		public const string GS_LB_GLOBAL_OVERALL_RESET_WEEKLY = "global_overall_resetWeekly";
		public const string GS_LB_GLOBAL_WEEKLY_PROGRESS_RESET_WEEKLY = "global_weeklyProgress_resetWeekly";

		public const string GS_LB_LOCAL_OVERALL_RESET_DAILY = "local_overall_resetDaily";
		public const string GS_LB_LOCAL_OVERALL_RESET_WEEKLY = "local_overall_resetWeekly";
		public const string GS_LB_LOCAL_WEEKLY_PROGRESS_RESET_WEEKLY = "local_weeklyProgress_resetWeekly";

		//Gamesparks leaderboard event & response keys
		public const string GS_EVENT_GET_LEADERBOARD = "getLeaderboard";
		/// <summary>
		/// Attribute names that match GetLeaderboard's leaderboardName, leaderboardIndex and
		/// isAroundMeLeaderboard parameters.
		/// </summary>
		public const string GS_EVENT_GET_LEADERBOARD_ATTR_LEADERBOARD_NAME = "leaderboardName";
		public const string GS_EVENT_GET_LEADERBOARD_ATTR_LEADERBOARD_INDEX = "leaderboardIndex";
		public const string GS_EVENT_GET_LEADERBOARD_ATTR_IS_AROUND_ME_LEADERBOARD = "isAroundMeLeaderboard";

		public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_IS_CURRENT_USER_KEY = "isCurrentUser";
		public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_SCORE_KEY = "score";
		public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_RANK_KEY = "rank";
		public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_DISPLAY_NAME_KEY = "displayName";
		public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_STATUS_ID_KEY = "statusID";

		public const string GS_EVENT_GET_DATA = "getData";

		/// <summary>
		/// A plain int with no unit in the code; its name matches the parameter of
		/// ISocial.RequestInviteList(int).
		/// </summary>
		public const int SOCIAL_GAME_INVITATION_EXPIRE_DURATION = 900;

		public const string LOCAL_DB_GAMESPARKS_PLAYER_ID = "gamesparksPlayerID";
		public const string LOCAL_DB_GAMESPARKS_PLAYER_ALREADY_MAPPED_WITH_SERVOGRAM_USER = "gamesparksServogramMappingSucceeded";
	}

	/// <summary>
	/// Event kinds accepted by AddListener and RemoveListener on IGameBackendService.
	/// </summary>
	public enum GameBackendServiceEvent
	{
		AUTHENTICATION_SUCCESS,
		AUTHENTICATION_ERROR
	}

	/// <summary>
	/// A single object implements all four inherited contracts, so one instance handles
	/// authentication, stored data and profile calls.
	/// </summary>
	public interface IGameBackendService : IProvider, IAuthentication, IPersistedDatabase, IPlayerProfile
	{
		/// <summary>
		/// The defaults fetch index 0 and not the around-me board, and the result arrives through
		/// onSuccess as an ILeaderboard.
		/// </summary>
		void GetLeaderboard(string leaderboardName, System.Action<ILeaderboard> onSuccess, System.Action<GameBackendServiceException> onError, int leaderboardIndex = 0, bool isAroundMeLeaderboard = false);

		ISocial GetSocialManager();

		/// <summary>
		/// Listeners take no arguments, so a handler learns only which event it was registered for.
		/// </summary>
		void AddListener(GameBackendServiceEvent anEvent, System.Action listener);
		void RemoveListener(GameBackendServiceEvent anEvent, System.Action listener);
	}
}
