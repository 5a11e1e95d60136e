/*
 * Declares loading a player's stats through an API client, which returns a pending
 * LoadPlayerStatsResult.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	public interface IStatsClient
	{
		Com.Google.Android.Gms.Common.Api.PendingResult<LoadPlayerStatsResult> loadPlayerStats(Com.Google.Android.Gms.Common.Api.IApiClient arg1,System.Boolean arg2);
	}
}
