// Stand-in for Unity's ads service (not rebuilt): an ad placement is ready only when the host or a
// test says so; Show reports the result to the caller at once. Not Unity's code; written from the
// game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static readonly HashSet<string> ready = new HashSet<string>();

        // Stand-in only: the host or a test makes a placement ready or not.
        public static void SetReady(string placementId, bool isReady)
        {
            if (isReady)
                ready.Add(placementId);
            else
                ready.Remove(placementId);
        }

        public static bool IsReady(string placementId)
        {
            return placementId != null && ready.Contains(placementId);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
