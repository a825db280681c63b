namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which data source to read from. Usually, you want to
    /// read from cache first, and then from network to show the
    /// user a quick result and then the updated result after
    /// a network call succeeds.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from cache or network if a valid unexpired
        /// cache entry is not found.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Read from network only.
        /// </summary>
        ReadNetworkOnly
    }
}
