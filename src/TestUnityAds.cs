/*
 * Initializes Unity Ads when the platform supports it and logs the show and video-completed
 * events. It also draws four on-screen buttons, each showing an ad for its zone once that zone is
 * ready.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class TestUnityAds : MonoBehaviour
{

    void Awake()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);
        }
        else
        {
            Debug.Log("Platform not supported");
        }

        // These static events are unsubscribed in OnDestroy.
        UnityAds.OnVideoCompleted += WatchedVideo;

        UnityAds.OnShow += OnShow;
    }

    static Action<ShowResult> cw;

    void OnDestroy()
    {
        UnityAds.OnVideoCompleted -= WatchedVideo;
        UnityAds.OnShow -= OnShow;
    }

    void OnShow()
    {
        Debug.Log("OnShow");
    }
    
    void WatchedVideo(string rewardItemID, bool videoWasSkipped)
    {
        Debug.Log("WATCHED VIDEO: reward ited = " + rewardItemID + " videoWasSkipped = " + videoWasSkipped);
    }

    void OnGUI()
    {
        // Each button's label switches every frame between a show text and a waiting text,
        // depending on whether its zone has an ad ready. The first button passes null as the zone.
        if (GUI.Button(new Rect(10, 10, 250, 50), Advertisement.isReady(null) ? "Show Ad" : "Waiting..."))
        {

            // Only the first button passes options: the game pauses while the ad plays, and the
            // result is logged when the ad ends.
            ShowOptions options = new ShowOptions();
            options.pause = true;
            options.resultCallback = result =>
            {
                Debug.Log(result.ToString());
            };
            Advertisement.Show(null, options);

        }
        if (GUI.Button(new Rect(10, 110, 250, 50), Advertisement.isReady("defaultVideoAndPictureZone") ? "Show Ad defaultVideoAndPictureZone" : "Waiting...defaultVideoAndPictureZone"))
        {
            Advertisement.Show("defaultVideoAndPictureZone", null);
        }
        if (GUI.Button(new Rect(10, 210, 250, 50), Advertisement.isReady("pictureZone") ? "Show Ad pictureZone" : "Waiting...pictureZone"))
        {
            Advertisement.Show("pictureZone", null);
        }

        if (GUI.Button(new Rect(10, 310, 250, 50), Advertisement.isReady("rewardedVideoZone") ? "Show Ad rewardedVideoZone" : "Waiting...rewardedVideoZone"))
        {
            Advertisement.Show("rewardedVideoZone", null);
        }
    }
}
