/*
 * Shows rewarded video and interstitial ads, preferring Unity Ads and falling back to Flurry, and
 * credits the wallet for them. Start registers the first instance as the singleton, initializes
 * Unity Ads where supported and subscribes to video completion; OnDestroy removes that
 * subscription. While ShopData is set, Update rewrites the shop's reward labels every frame, and
 * the reward paths refresh the same shop UI after adding money.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
    private const string cVideoAdId = "rewardedVideoZone";
    private const string cInterstitialAdId = "pictureZone";
    private const string cAppID = "YOUR_UNITY_ADS_GAME_ID";

    /// <summary>
    /// Label text shown when neither provider can serve that ad type.
    /// </summary>
    public const string NotAvailable = "n/a";
    private static UnityAdsManager mInstance;

    private ShopData mShopData;
    public static UnityAdsManager Instance { get { return mInstance; } }
    public string VideoAdId { get { return cVideoAdId; } }
    public string InterstitialAdId { get { return cInterstitialAdId; } }
    public ShopData ShopData { get { return mShopData; } set { mShopData = value; } }

    private string mLastRequestedAdId;
    private int mFailCounter;

    private void Start()
    {
        // A second instance leaves the existing singleton in place and neither initializes nor
        // subscribes.
        if (mInstance == null)
        {
            mInstance = this;
            if (Advertisement.isSupported)
            {
                Advertisement.allowPrecache = true;
                Advertisement.Initialize(cAppID, true);
            }
            else
            {
                Debug.Log("Platform not supported");
            }
            mLastRequestedAdId = string.Empty;
            // Every completion event that was not skipped pays Constants.VideoReward and refreshes
            // the shop UI, whatever the reward id.
            UnityAds.OnVideoCompleted += WatchedVideo;

            mFailCounter = 0;
            Debug.Log("Initialized UnityAds");
        }
    }

    private void WatchedVideo(string rewardItemID, bool videoWasSkipped)
    {
        Debug.Log("WATCHED VIDEO: reward ited = " + rewardItemID + " videoWasSkipped = " + videoWasSkipped);
        if (videoWasSkipped)
        {
            return;
        }
        Wallet.Instance.AddMoney(Constants.VideoReward);
        InventoryManager.Instance.UpdateUI(ShopData);
        Debug.Log("Rewarded for video");
    }

    /// <summary>
    /// Detaches the handler added in Start so the completion event stops calling into this
    /// destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        UnityAds.OnVideoCompleted -= WatchedVideo;
    }

    public void Update()
    {
        if (ShopData != null)
        {
            // Each label shows the reward amount when either provider has that ad ready, else
            // NotAvailable.
            ShopData.WatchAdItem.InterstitialRewardLabel.text = Advertisement.isReady(cInterstitialAdId) || FlurryAppManager.Instance.FullScreenIntestitialIsAvailable ? Constants.InterstitialReward.ToString() : NotAvailable;
            ShopData.WatchAdItem.VideoRewardLabel.text = Advertisement.isReady(cVideoAdId) || FlurryAppManager.Instance.VideoIsAvailable ? Constants.VideoReward.ToString() : NotAvailable;
        }
    }

    public void ShowVideo()
    {
        Debug.Log("requested video ad");
        mLastRequestedAdId = cVideoAdId;

        // This method pays nothing itself; the shown reward path for video is WatchedVideo.
        if (Advertisement.isReady(cVideoAdId))
        {
            Advertisement.Show(cVideoAdId, null);
        }
        else if (FlurryAppManager.Instance.VideoIsAvailable)
        {
            FlurryAppManager.Instance.ShowAd(FlurryAppManager.FlurryData.VideoAdSpace);
        }
        else
        {
            Debug.Log("rewardedVideoZone is not available");
        }

    }

    public void CheckToShowVideoOnLevelFail()
    {
        mFailCounter++;
        // Shows a video on every second fail: counts 2, 4 and 6 trigger it, while 1, 3 and 5 do
        // not.
        if (mFailCounter % 2 == 0)
        {
            Debug.Log("this time showing video after fail");
            ShowVideo();
        }
    }

    public void ShowInterstitial()
    {
        Debug.Log("requested interstitial");
        mLastRequestedAdId = cInterstitialAdId;

        // The interstitial reward is credited right after Show is called on the Unity Ads branch;
        // the Flurry branch below adds no money in this method.
        if (Advertisement.isReady(cInterstitialAdId))
        {
            Advertisement.Show(cInterstitialAdId, null);
            Wallet.Instance.AddMoney(Constants.InterstitialReward);
            InventoryManager.Instance.UpdateUI(ShopData);
            Debug.Log("Rewarded for interstitial");
        }
        else
        {
            if (FlurryAppManager.Instance.FullScreenIntestitialIsAvailable)
            {
                FlurryAppManager.Instance.ShowAd(FlurryAppManager.FlurryData.FlullScreenBannerId);
            }
            else
            {
                Debug.Log("pictureZone is not available");
            }
        }
    }
}
