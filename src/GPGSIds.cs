/// <summary>
/// Holds the string constant used as the best-score leaderboard identifier.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_best_score = "LEADERBOARD_ID_PLACEHOLDER";
}
