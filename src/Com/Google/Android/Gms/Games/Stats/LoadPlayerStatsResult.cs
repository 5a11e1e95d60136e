/*
 * Reads a Java player-stats load result through JNI calls, wrapping each returned pointer in a new
 * managed object.
 */
using UnityEngine;
using Google.Developers;

namespace Com.Google.Android.Gms.Games.Stats
{
	public class LoadPlayerStatsResult  : JavaObjWrapper,ILoadPlayerStatsResult,Com.Google.Android.Gms.Common.Api.IResult
	{
		private const string CLASSNAME = "com/google/android/gms/games/stats/Stats$LoadPlayerStatsResult";


		public Com.Google.Android.Gms.Common.Api.Status getStatus () 
		{
			System.IntPtr rett = InvokeCall<System.IntPtr>("getStatus", "()Lcom/google/android/gms/common/api/Status;");
			return new Com.Google.Android.Gms.Common.Api.Status(rett); 
		}
		public IResultHandle FetchResult50 () 
		{
			// The signature takes no arguments and returns a PlayerStats reference, but that
			// pointer is wrapped as a ResultHandle rather than a typed stats object.
			System.IntPtr rett = InvokeCall<System.IntPtr>("getPlayerStats", "()Lcom/google/android/gms/games/stats/PlayerStats;");
			return new ResultHandle(rett); 
		}
		public LoadPlayerStatsResult(System.IntPtr ptr):base(ptr){}

	}
}
