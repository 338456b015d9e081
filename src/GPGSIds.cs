/// <summary>
/// String constants used as identifiers for five achievements and one top-scores leaderboard,
/// referenced by name instead of repeating the strings.
/// </summary>
public static class GPGSIds {
	public const string achievement_blue_ = "ACHIEVEMENT_BLUE_ID";
	public const string achievement_d = "ACHIEVEMENT_D_ID";
	public const string achievement_f = "ACHIEVEMENT_F_ID";
	public const string achievement_green_ = "ACHIEVEMENT_GREEN_ID";
	public const string achievement_orange_ = "ACHIEVEMENT_ORANGE_ID";
	public const string leaderboard_top_scores = "LEADERBOARD_TOP_SCORES_ID";
}
