/*
 * Static events that any code may subscribe to, each paired with a Raise method that invokes it
 * only when it has subscribers, so raising with no listeners does nothing. Subscriptions stay
 * attached until they are removed.
 */
using System;

// Game-wide events: enemy hits during a match, and the tournament service's leaderboard and name
// replies.
public static class GameEvents
{
    public static event Action OnHitEnemy;
    public static event Action OnLeaderboardLoaded;
    public static event Action OnLeaderboardLoading;
    public static event Action OnLeaderboardFailed;
    public static event Action OnSetNameSuccess;
    public static event Action OnSetNameFailed;

    public static void RaiseHitEnemyEvent() { OnHitEnemy?.Invoke(); }
    public static void RaiseLeaderboardLoadedEvent() { OnLeaderboardLoaded?.Invoke(); }
    public static void RaiseLeaderboardLoadingEvent() { OnLeaderboardLoading?.Invoke(); }
    public static void RaiseLeaderboardFailedEvent() { OnLeaderboardFailed?.Invoke(); }
    public static void RaiseSetNameSuccessEvent() { OnSetNameSuccess?.Invoke(); }
    public static void RaiseSetNameFailedEvent() { OnSetNameFailed?.Invoke(); }
}
