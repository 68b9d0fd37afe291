/// <summary>
/// Keeps track of IDs for achievements and leaderboards.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// As a const it is copied into callers at compile time, so rebuild them after changing it.
    /// </summary>
    public const string leaderboard_top_teams = "LEADERBOARD_ID_PLACEHOLDER";
}
