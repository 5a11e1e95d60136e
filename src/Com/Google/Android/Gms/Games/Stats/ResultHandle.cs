/*
 * Gives IResultHandle a concrete type built from a native pointer, which it passes on to
 * JavaObjWrapper.
 */
using Google.Developers;

namespace Com.Google.Android.Gms.Games.Stats
{
	public class ResultHandle  : JavaObjWrapper ,IResultHandle
	{
		public ResultHandle(System.IntPtr ptr):base(ptr){}

	}
}
