namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// PlayGames Data Source, used in places where we may want to read
    /// from cache or go directly to network. Used in Leaderboards and
    /// Achievements
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrNetwork is zero, so the default source may answer from cache.
        /// </summary>
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
