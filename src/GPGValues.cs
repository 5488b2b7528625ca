/// <summary>
/// Holds string constants for five achievements, one per point threshold from 5 to 30, and one
/// ranking leaderboard.
/// </summary>
public static class GPGValues {
public const string achievement_10_pts = "ACHIEVEMENT_10_PTS_ID";
public const string achievement_20_pts = "ACHIEVEMENT_20_PTS_ID";
public const string achievement_30_pts = "ACHIEVEMENT_30_PTS_ID";
public const string achievement_5_pts = "ACHIEVEMENT_5_PTS_ID";
public const string achievement_15_pts = "ACHIEVEMENT_15_PTS_ID";
public const string leaderboard_hard_hat_challenge_ranking = "LEADERBOARD_RANKING_ID";
}
