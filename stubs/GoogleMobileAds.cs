/*
 * Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): not the SDK, only the members this
 * project calls. LoadAd answers at once with OnAdLoaded when AdFill.HasFill is set, otherwise with
 * OnAdFailedToLoad; Show of a loaded ad raises opening, (started, rewarded,) closed and uses it up.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("Google Mobile Ads initialized: " + appId);
        }

        public static void SetiOSAppPauseOnBackground(bool pause) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    /// <summary>What the banner, interstitial and rewarded ads share: loading and the common events.</summary>
    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        protected string adUnitId;
        bool loaded;

        /// <summary>
        /// This stub answers at once, inside the LoadAd call. The real SDK loads over the network
        /// and raises OnAdLoaded or OnAdFailedToLoad later.
        /// </summary>
        protected void Load(string unitId)
        {
            adUnitId = unitId;
            loaded = AdFill.HasFill;
            Debug.Log("Google ad " + unitId + (loaded ? " loaded" : " has no fill"));
            if (loaded)
            {
                AdFill.Raise(OnAdLoaded, this, EventArgs.Empty);
            }
            else
            {
                AdFill.Raise(OnAdFailedToLoad, this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Plays a loaded ad; rewarded is raised between opening and closed.</summary>
        protected void Play(Action rewarded)
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("Google ad " + adUnitId + " shows");
            // Opening, the reward events and closed all fire inside Show, one after another. In
            // the real SDK they follow the user's viewing of the ad.
            AdFill.Raise(OnAdOpening, this, EventArgs.Empty);
            rewarded();
            AdFill.Raise(OnAdClosed, this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId);
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId);
        }

        public void Show()
        {
            Play(() => { });
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load(adUnitId);
        }

        public void Show()
        {
            Play(() =>
            {
                AdFill.Raise(OnAdStarted, this, EventArgs.Empty);
                AdFill.Raise(OnAdRewarded, this, new Reward { Type = "reward", Amount = 1 });
            });
        }
    }
}
