/// <summary>
/// Holds one leaderboard row: username, rank, star count and badge, all set once by the constructor
/// and read-only from outside, plus an IsItMe flag that defaults to false.
/// </summary>
public class TournamentUserData
{
    public TournamentUserData(string username, int rank, int starCount, int badge, bool isItMe = false)
    {
        this.Username = username;
        this.Rank = rank;
        this.StarCount = starCount;
        this.Badge = badge;
        this.IsItMe = isItMe;
    }
    public string Username { get; private set; }
    public int Rank { get; private set; }
    public int StarCount { get; private set; }
    public int Badge { get; private set; }
    public bool IsItMe { get; private set; }
}
