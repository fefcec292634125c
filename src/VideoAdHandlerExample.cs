/*
 * A static version of the rewarded-video wrapper that can be used without an instance in the
 * scene. The one-argument ShowRewardVideo checks that a video is loaded and otherwise requests
 * one; the three-argument overload shows the video without checking. Callbacks live in static
 * fields, and a reward runs the completion action and clears them. Closing only unsubscribes the
 * handlers and does not request a new video.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class VideoAdHandlerExample : MonoBehaviour
{
    private static Action callBack;
    private static Action failedCallback;
    private static Action startCallback;

    public static void ShowRewardVideo(Action cb)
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
    /// Callers of this overload must check IsRewardedVideoAvailable themselves, because it shows
    /// without checking.
    /// </summary>
    public static void ShowRewardVideo(Action onComplete, Action onFail, Action onStart = null)
    {





        callBack = onComplete;
        failedCallback = onFail;
        // The handlers are static methods, so they are subscribed without any object instance.
        CG_MediationHandler.Instance.rewardBasedVideo.OnAdRewarded += OnVideoCompleted;
        CG_MediationHandler.Instance.rewardBasedVideo.OnAdClosed += OnVideoClosed;
        CG_MediationHandler.Instance.ShowRewardBasedVideo();

        if (onStart != null)
            startCallback = onStart;


    }

    /// <summary>
    /// Removes both handlers, so a later show has to subscribe them again.
    /// </summary>
    static void OnVideoClosed(object sender, EventArgs args)
    {
        CG_MediationHandler.Instance.rewardBasedVideo.OnAdRewarded -= OnVideoCompleted;
        CG_MediationHandler.Instance.rewardBasedVideo.OnAdClosed -= OnVideoClosed;
        print("VideAdhandler: -OnVideoCompleted");



    }

    static void OnStartCallback(string value)
    {
        if (startCallback != null)
        {
            startCallback();
        }

        startCallback = null;
    }

    /// <summary>
    /// Runs the completion action once, then clears all stored actions.
    /// </summary>
    static void OnVideoCompleted(object sender, Reward args)
    {
        if (callBack != null)
        {
            callBack();
        }
        callBack = null;
        failedCallback = null;
        startCallback = null;
    }

    static void OnVideoFailed(string name)
    {
        if (failedCallback != null)
        {
            failedCallback();
        }
        callBack = null;
        failedCallback = null;
        startCallback = null;
    }

    /// <summary>
    /// Gives false while the mediation handler is missing.
    /// </summary>
    public static bool IsRewardedVideoAvailable()
    {
        var retBool = false;


        if (CG_MediationHandler.Instance != null)
        {
            retBool = CG_MediationHandler.Instance.rewardBasedVideo.IsLoaded();
        }


        return retBool;
    }
}
