/*
 * Shows Google Mobile Ads interstitial and rewarded video ads and turns the rewards into game
 * effects. Start initializes the SDK, attaches event handlers and begins loading one interstitial
 * and the rewarded video. Other scripts then call the Show methods through the static instance.
 * Both rewarded fields hold the one SDK singleton, so every rewarded event reaches both the coin
 * and the motorbike handlers, and the motorbikeVideoShown flag, set by whichever Show method ran
 * last, decides which reward handler acts. The interstitial is rebuilt after each close, and the
 * rewarded video is reloaded after a reward or after a close that left it unloaded.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    //Public
    public static AdManager mInstance;

    //Private
    private InterstitialAd interstitial;
    /// <summary>
    /// Holds RewardBasedVideoAd.Instance, the same object as rewardBasedVideo_Motorbike, so LoadAd,
    /// IsLoaded and Show on either field act on one shared ad.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo_Coins;
    private RewardBasedVideoAd rewardBasedVideo_Motorbike;
    /// <summary>
    /// True when the last rewarded video was opened through ShowRewardBasedVideo_Motorbike and
    /// false after ShowRewardBasedVideo_Coins; the two reward handlers read it to route the reward.
    /// It starts false, so a reward before any Show call goes to coins.
    /// </summary>
    private bool motorbikeVideoShown;

    //Methods
    void Awake()
    {
        // Assigned in Awake, which Unity runs before Start, so other scripts can reach the
        // instance from their own Start.
        mInstance = this;
    }

    void Start()
    {
        string appId = "YOUR_ADMOB_APP_ID";

        // Initialize the Google Mobile Ads SDK.
        MobileAds.SetiOSAppPauseOnBackground(true);
        // Initialization comes before any request is built or ad is loaded below.
        MobileAds.Initialize(appId);

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo_Coins = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo_Coins.OnAdLoaded += this.HandleRewardBasedVideoLoaded_Coins;
        this.rewardBasedVideo_Coins.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad_Coins;
        this.rewardBasedVideo_Coins.OnAdOpening += this.HandleRewardBasedVideoOpened_Coins;
        this.rewardBasedVideo_Coins.OnAdStarted += this.HandleRewardBasedVideoStarted_Coins;
        this.rewardBasedVideo_Coins.OnAdRewarded += this.HandleRewardBasedVideoRewarded_Coins;
        this.rewardBasedVideo_Coins.OnAdClosed += this.HandleRewardBasedVideoClosed_Coins;
        this.rewardBasedVideo_Coins.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication_Coins;

        // Same object as rewardBasedVideo_Coins, so the handlers below are added next to the coin
        // handlers and each rewarded event invokes both sets.
        this.rewardBasedVideo_Motorbike = RewardBasedVideoAd.Instance;

        this.rewardBasedVideo_Motorbike.OnAdLoaded += this.HandleRewardBasedVideoLoaded_Motorbike;
        this.rewardBasedVideo_Motorbike.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad_Motorbike;
        this.rewardBasedVideo_Motorbike.OnAdOpening += this.HandleRewardBasedVideoOpened_Motorbike;
        this.rewardBasedVideo_Motorbike.OnAdStarted += this.HandleRewardBasedVideoStarted_Motorbike;
        this.rewardBasedVideo_Motorbike.OnAdRewarded += this.HandleRewardBasedVideoRewarded_Motorbike;
        this.rewardBasedVideo_Motorbike.OnAdClosed += this.HandleRewardBasedVideoClosed_Motorbike;
        this.rewardBasedVideo_Motorbike.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication_Motorbike;

        // These loads run only after every handler is attached, so no load success or failure
        // event is missed.
        this.RequestInterstitial();
        this.RequestRewardBasedVideo_Coins();
        this.RequestRewardBasedVideo_Motorbike();
    }

    /// <summary>
    /// Each load gets a fresh request carrying the same test devices, keyword, child-directed flag
    /// and extra.
    /// </summary>
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    /// <summary>
    /// Builds a new InterstitialAd on each call and attaches handlers to that new object, so
    /// handlers do not pile up on one instance across reloads.
    /// </summary>
    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Clean up interstitial ad before creating a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    public void RequestRewardBasedVideo_Coins()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        // Load the rewarded video ad with the request.
        this.rewardBasedVideo_Coins.LoadAd(this.CreateAdRequest(), adUnitId);
    }

    /// <summary>
    /// Loads into the same shared rewarded object as RequestRewardBasedVideo_Coins, with the same
    /// ad unit string.
    /// </summary>
    public void RequestRewardBasedVideo_Motorbike()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        // Load the rewarded video ad with the request.
        this.rewardBasedVideo_Motorbike.LoadAd(this.CreateAdRequest(), adUnitId);
    }

    public void ShowInterstitial()
    {
        // A stored "NoAds" value of exactly "true" suppresses interstitials. A missing key
        // defaults to "false", so ads show. Rewarded videos never check this setting.
        if (PlayerPrefs.GetString("NoAds", "false") == "true")
        {
            return;
        }

        // If no ad has finished loading, the call only logs and does not start a new load.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet");
        }
    }

    public void ShowRewardBasedVideo_Coins()
    {
        if (this.rewardBasedVideo_Coins.IsLoaded())
        {
            // Set before Show so that, when both reward handlers fire, only the coin handler acts.
            this.motorbikeVideoShown = false;
            this.rewardBasedVideo_Coins.Show();
        }
        else
        {
            print("Reward based video ad is not ready yet");
        }
    }

    public void ShowRewardBasedVideo_Motorbike()
    {
        if (this.rewardBasedVideo_Motorbike.IsLoaded())
        {
            // Set before Show so that, when both reward handlers fire, only the motorbike handler
            // acts.
            this.motorbikeVideoShown = true;
            this.rewardBasedVideo_Motorbike.Show();
        }
        else
        {
            print("Reward based video ad is not ready yet");
        }
    }

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        // After Destroy, RequestInterstitial creates and loads a new ad so the next
        // ShowInterstitial can find one ready.
        this.interstitial.Destroy();
        this.RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo_Coins callback handlers

    public void HandleRewardBasedVideoLoaded_Coins(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad_Coins(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened_Coins(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted_Coins(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed_Coins(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
        // A video closed before its end gives no reward, so no reward handler reloaded it. Both
        // fields share one object, so this also reloads the motorbike video.
        if (!this.rewardBasedVideo_Coins.IsLoaded())
        {
            this.RequestRewardBasedVideo_Coins();
        }
    }

    public void HandleRewardBasedVideoRewarded_Coins(object sender, Reward args)
    {
        // A reward from a video opened for the motorbike also reaches this handler, and the flag
        // makes it return early.
        if (this.motorbikeVideoShown)
        {
            return;
        }

        string type = args.Type;
        double amount = args.Amount;
        print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);

        // Adds a fixed 500 coins whatever args.Amount holds, since the amount is only logged; for
        // example, a balance of 1200 becomes 1700.
        GameData.SetTotalCoins(GameData.GetTotalCoins() + 500);

        // Reloads after the reward so another video is ready. On the shared object this also
        // serves the motorbike path.
        this.RequestRewardBasedVideo_Coins();
    }

    public void HandleRewardBasedVideoLeftApplication_Coins(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo_Motorbike callback handlers

    public void HandleRewardBasedVideoLoaded_Motorbike(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad_Motorbike(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened_Motorbike(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted_Motorbike(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// No reload here, because HandleRewardBasedVideoClosed_Coins also runs for this shared object
    /// and reloads when the ad is not loaded.
    /// </summary>
    public void HandleRewardBasedVideoClosed_Motorbike(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded_Motorbike(object sender, Reward args)
    {
        // A reward from a video opened for coins also reaches this handler, and the flag makes it
        // return early.
        if (!this.motorbikeVideoShown)
        {
            return;
        }

        string type = args.Type;
        double amount = args.Amount;
        print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);

        // The reward's game effect is left to GarageController.Agent.WatchedVideo; the amount and
        // type are only logged here.
        GarageController.Agent.WatchedVideo(); //Redirect Call to GarageController
        
        // Reloads after the reward so the next motorbike request has a video ready.
        this.RequestRewardBasedVideo_Motorbike();
    }

    public void HandleRewardBasedVideoLeftApplication_Motorbike(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
