/*
 * Initializes Unity Ads in Start and exposes a singleton, set in Awake, for showing ads.
 * ShowAdWhenReady runs as a coroutine. It waits frame by frame until the SDK reports it is
 * initialized, then calls ShowRewardedAd. ShowRewardedAd uses the "video" placement for type 0 and
 * "rewardedVideo" for any other value. The result callbacks only log the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class Unity_Ad_Manager : MonoBehaviour
{
    public static Unity_Ad_Manager _instance;

    void Awake()
    {
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public IEnumerator ShowAdWhenReady(int type)
    {
        // The loop yields one frame at a time with no timeout, so the coroutine keeps waiting for
        // as long as initialization does not complete.
        while (!Advertisement.isInitialized)
        {
            yield return null;
        }
        ShowRewardedAd(type);

    }
    public void ShowRewardedAd(int Ad_type)
    {
        Debug.Log("Unity Ad Called!");
        string placement = "video";

        if (Ad_type == 0)
        {
            if (Advertisement.IsReady(placement))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult_Video };
                Advertisement.Show(placement, options);

            }
            else
            {
                // When "video" is not ready, the call falls back to
                // Ad_Manager._instance.Show_Interstial. The rewarded branch below has no fallback
                // and shows nothing.
                Ad_Manager._instance.Show_Interstial();
            }

        }
        else
        {
            placement = "rewardedVideo";
            if (Advertisement.IsReady(placement))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(placement, options);

            }
        }
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:

                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    /// <summary>
    /// There is no Finished case here, so a completed video logs nothing.
    /// </summary>
    void HandleShowResult_Video(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Skipped:

                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:

                Debug.LogError("The ad failed to be shown.");

                break;
        }
    }
}
