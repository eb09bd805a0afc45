/// <summary>
/// Leaderboard ID shared by score reporting, rank loading and the leaderboard screen.
/// </summary>
public static class GPGSIds {
	public const string leaderboard_highscore = "YOUR_LEADERBOARD_ID";
}
