/*
 * Wraps a Java games API method object: one constructor creates a new Java instance bound to an
 * API client, the other adopts an existing pointer.
 */
using UnityEngine;
using Google.Developers;

namespace Com.Google.Android.Gms.Games
{
	public class BaseGamesApiMethod<R>  : JavaObjWrapper  where R : Com.Google.Android.Gms.Common.Api.IResult
	{
		private const string CLASSNAME = "com/google/android/gms/games/Games$BaseGamesApiMethodImpl";

		public BaseGamesApiMethod (Com.Google.Android.Gms.Common.Api.IApiClient arg1) 
		{
			CreateInstance(CLASSNAME, arg1);
		}
		public BaseGamesApiMethod(System.IntPtr ptr):base(ptr){}

	}
}
