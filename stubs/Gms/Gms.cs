// Stand-in for the Google Play services Java bindings (Com.Google.Android.Gms): types only named by src/.
namespace Com.Google.Android.Gms.Common.Api
{
	public class PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
