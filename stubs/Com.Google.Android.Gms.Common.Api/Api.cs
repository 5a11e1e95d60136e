// Stand-in for the Play services API types the project's Java wrappers use
// (Com.Google.Android.Gms.Common.Api), under the names the project gives them: a result, an API
// client, and handles to a status and to a pending result. They hold nothing.
using System;
using Google.Developers;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface IResult { }

    public interface IApiClient { }

    public class Status : JavaObjWrapper
    {
        public Status(IntPtr ptr) : base(ptr) { }
    }

    public class PendingResult<R> : JavaObjWrapper where R : IResult
    {
        public PendingResult(IntPtr ptr) : base(ptr) { }
    }
}
