namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The window ("page") type to load.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Load the "Top Scores" window for the leaderboard (i.e. start from the top).
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Load a "player centered" page, containing the player's score and
        /// those of the player's close friends.
        /// </summary>
        PlayerCentered = 2
    }
}
