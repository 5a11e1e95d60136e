/*
 * Declares the player-stats load result, giving its status and an untyped result handle.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	public interface ILoadPlayerStatsResult
	{
		Com.Google.Android.Gms.Common.Api.Status getStatus ();
		IResultHandle FetchResult50 ();
	}
}
