// Stand-in for the Google Play services binding types that the interfaces under
// src/Com/Google/Android/Gms name. Nothing calls a member of them, so they are empty.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public interface PendingResult<R>
	{
	}

	public interface GoogleApiClient
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
