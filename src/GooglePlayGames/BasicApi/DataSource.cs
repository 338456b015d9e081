namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source used when requesting game services data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Prefer to read from disk cache, but if not present, read from the network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Always read from the network.
        /// </summary> 
        ReadNetworkOnly = 1
    }
}
