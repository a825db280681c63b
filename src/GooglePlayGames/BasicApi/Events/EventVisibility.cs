namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// The visibility state to use while updating an event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Values start at 1, so default(EventVisibility) is 0 and matches no member.
        /// </summary>
        Hidden = 1,
        Revealed = 2
    }
}
