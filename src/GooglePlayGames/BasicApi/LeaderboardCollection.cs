namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The leaderboard collection to load.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Load the public leaderboard, containing scores for everyone.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Load the social scoreboard, showing only friends' scores.
        /// </summary>
        Social = 2
    }
}
