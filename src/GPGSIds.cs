/// <summary>
/// Holds leaderboard ID constants in two same-shaped static classes.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID";
}


public static class GPGSIds10KTaps
{
    public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID";
}
