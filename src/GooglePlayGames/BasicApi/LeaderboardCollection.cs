/*
 * Leaderboard collection choice, public or social, with values starting at one.
 */
namespace GooglePlayGames.BasicApi
{
        public enum LeaderboardCollection
        {
        Public = 1,
        Social = 2
        }
}
