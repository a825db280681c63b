namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The time delimiter for a scoreboard.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Only for the last day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Only for the last week (last seven days).
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// For all time.
        /// </summary>
        AllTime = 3
    }
}
