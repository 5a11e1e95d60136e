/*
 * Calls the Java stats loader through JNI and returns its pending result, typed on the C# side to
 * yield LoadPlayerStatsResult.
 */
using UnityEngine;
using Google.Developers;

namespace Com.Google.Android.Gms.Games.Stats
{
	public class StatsClient  : JavaObjWrapper ,IStatsClient
	{
		private const string CLASSNAME = "com/google/android/gms/games/stats/Stats";


		public Com.Google.Android.Gms.Common.Api.PendingResult<LoadPlayerStatsResult> loadPlayerStats(Com.Google.Android.Gms.Common.Api.IApiClient arg1,System.Boolean arg2) 
		{
			// The JNI signature declares a GoogleApiClient and a Java boolean (Z) as arguments and
			// a PendingResult reference as the return value.
			System.IntPtr rett = InvokeCall<System.IntPtr>("loadPlayerStats", "(Lcom/google/android/gms/common/api/GoogleApiClient;Z)Lcom/google/android/gms/common/api/PendingResult;",arg1,arg2);
			return new Com.Google.Android.Gms.Common.Api.PendingResult<LoadPlayerStatsResult>(rett); 
		}
		public StatsClient(System.IntPtr ptr):base(ptr){}

	}
}
