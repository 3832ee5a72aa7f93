// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt here: only the members
// that src/ calls. An ad loads at once, and a shown ad is watched to the end unless a test has the
// player close it before.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// SDK set-up. Nothing needs to be set up here.
    /// </summary>
    public static class MobileAds
    {
        //Methods
        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }

        public static void Initialize(string appId)
        {
        }
    }

    /// <summary>
    /// Targeting for one load. The stand-in serves the same ad whatever it asks for.
    /// </summary>
    public class AdRequest
    {
        //Public
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            //Methods
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        //Public
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        //Public
        public string Type { get; set; }
        public double Amount { get; set; }
    }

// Loads never fail and no ad is clicked here, so these events are never raised.
#pragma warning disable CS0067

    /// <summary>
    /// A full-screen ad, shown once per load.
    /// </summary>
    public class InterstitialAd
    {
        //Public
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        //Private
        private bool loaded;

        //Methods
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            this.loaded = true;
            this.OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return this.loaded;
        }

        public void Show()
        {
            if (!this.loaded)
            {
                return;
            }

            this.loaded = false;
            this.OnAdOpening?.Invoke(this, EventArgs.Empty);
            this.OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            this.loaded = false;
        }
    }

    /// <summary>
    /// The one rewarded video of the app, shown once per load.
    /// </summary>
    public class RewardBasedVideoAd
    {
        //Public
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public bool ClosedBeforeEnd { get; set; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        //Private
        private bool loaded;

        //Methods
        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.loaded = true;
            this.OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return this.loaded;
        }

        public void Show()
        {
            if (!this.loaded)
            {
                return;
            }

            this.loaded = false;
            this.OnAdOpening?.Invoke(this, EventArgs.Empty);
            this.OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (!this.ClosedBeforeEnd)
            {
                this.OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
            }
            this.OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

#pragma warning restore CS0067
}
