// Stand-in for the ads SDK (UnityEngine.Advertisements), written from the game's calls. No ad is
// shown: once initialized every placement is ready, and each Show answers its callback at once,
// Finished unless a test has set another result for it. The placements shown are kept in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool initialized;

        /// <summary>The stand-in's own: the result the next Show answers with; it goes back to Finished after that Show.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        /// <summary>The stand-in's own: every placement shown, in order.</summary>
        public static readonly List<string> Shown = new List<string>();

        public static void Initialize(string gameId) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Shown.Add(placementId);
            ShowResult result = NextResult;
            NextResult = ShowResult.Finished;
            options?.resultCallback?.Invoke(result);
        }

        internal static void ResetState()
        {
            initialized = false;
            NextResult = ShowResult.Finished;
            Shown.Clear();
        }
    }
}
