// Stand-in for the rewarded video ad service (not rebuilt): ready once initialized, and a shown
// video counts as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId, ShowOptions options) => options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
    }
}
