// Stand-ins for the Google Play services binding types (Com.Google.Android.Gms): empty, as the
// binding interfaces in src only name them.
namespace Com.Google.Android.Gms.Common.Api {
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats {
    public class Stats_LoadPlayerStatsResultObject { }
}
