// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: nothing is fetched. A placement
// is ready once the service is initialized, unless a test made it not ready; a shown ad is printed
// and reported finished.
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
        public static bool isInitialized;

        /// <summary>For tests: false makes every placement not ready.</summary>
        public static bool placementsReady = true;

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;

        public static bool IsReady(string placementId) => isInitialized && placementsReady;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Unity ad shown " + placementId);
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
