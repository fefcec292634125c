/*
 * Wraps the mediation handler's rewarded video so that callers can pass plain Actions. Showing a
 * video stores the callbacks in static fields and subscribes to the video's rewarded and closed
 * events. A reward runs the completion action and clears every stored action. Closing unsubscribes
 * both handlers and requests the next video. When no video is loaded, a show call only requests
 * one, and no callback runs.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class VideoAdHandler : MonoBehaviour
{
    public static VideoAdHandler Instance;
    private static Action callBack;
    private static Action failedCallback;
    private static Action startCallback;

    /// <summary>
    /// Each new instance replaces Instance. DontDestroyOnLoad keeps the object alive across scene
    /// loads.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Passes null for both the fail and start actions.
    /// </summary>
    public void ShowRewardVideo(Action cb)
    {
        if (IsRewardedVideoAvailable())
        {
            ShowRewardVideo(cb, null, null);
        }
        else
        {
            CG_MediationHandler.Instance.RequestRewardBasedVideo();
        }
    }



    /// <summary>
    /// The fields are static, so a second show before the first ends overwrites the stored actions.
    /// </summary>
    public void ShowRewardVideo(Action onComplete, Action onFail, Action onStart = null)
    {
        if (IsRewardedVideoAvailable())
        {


            callBack = onComplete;
            failedCallback = onFail;
            // Each show adds both handlers once, and OnVideoClosed removes them again.
            CG_MediationHandler.Instance.rewardBasedVideo.OnAdRewarded += OnVideoCompleted;
            CG_MediationHandler.Instance.rewardBasedVideo.OnAdClosed += OnVideoClosed;
            CG_MediationHandler.Instance.ShowRewardBasedVideo();

            // A null onStart leaves any earlier start action in place.
            if (onStart != null)
                startCallback = onStart;

        }
        else
        {
            CG_MediationHandler.Instance.RequestRewardBasedVideo();
        }
    }

    void OnVideoClosed(object sender, EventArgs args)
    {
        CG_MediationHandler.Instance.rewardBasedVideo.OnAdRewarded -= OnVideoCompleted;
        CG_MediationHandler.Instance.rewardBasedVideo.OnAdClosed -= OnVideoClosed;
        // Requesting right after the close loads the next video for a later show.
        CG_MediationHandler.Instance.RequestRewardBasedVideo();

        print("VideAdhandler: -OnVideoCompleted");
    }

    void OnStartCallback(string value)
    {
        if (startCallback != null)
        {
            startCallback();
        }

        startCallback = null;
    }

    /// <summary>
    /// Runs from the video's rewarded event. Clearing after the call means a later reward cannot
    /// run the same action again.
    /// </summary>
    void OnVideoCompleted(object sender, Reward args)
    {
        if (callBack != null)
        {
            callBack();
        }
        callBack = null;
        failedCallback = null;
        startCallback = null;
    }

    /// <summary>
    /// Runs the fail action, then clears all three fields the same way a reward does.
    /// </summary>
    void OnVideoFailed(string name)
    {
        if (failedCallback != null)
        {
            failedCallback();
        }
        callBack = null;
        failedCallback = null;
        startCallback = null;
    }

    public bool IsRewardedVideoAvailable()
    {

        var retBool = false;


        // Gives false when the mediation handler does not exist yet, so callers only request a
        // video and do not show one.
        if (CG_MediationHandler.Instance != null)
        {

            retBool = CG_MediationHandler.Instance.rewardBasedVideo.IsLoaded();
        }


        return retBool;
    }
}
