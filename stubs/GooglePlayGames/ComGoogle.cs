// Stand-in for Google Play services' Java API types (a sign-in/cloud-save service, not rebuilt): empty types that src/Com/Google names and no one uses.
namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R> { }
    public class GoogleApiClient { }
    public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
