namespace BrataRen.Framework.Services.GameBackend.LeaderboardSystem
{
	// One row of a leaderboard, with the fields the server sends (Constants.GS_EVENT_GET_LEADERBOARD_RESPONSE_*).
	public class Ranking
	{
		public int rank;
		public int score;
		public int statusID;
		public string displayName;
		public bool isCurrentUser;
	}
}
