using UnityEngine;
using UnityEngine.UI;

using System;
using GoogleMobileAds.Api;

public class UI_GoogleADShow : MonoBehaviour
{
    public static UI_GoogleADShow Instence = null;

    public RectTransform m_panelRect;
    public Text m_text;
    private int x;
    private int y;

    void Awake()
    {
        Instence = this;
    }

    private static string outputMessage = string.Empty;


    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    void SetBannerPosition()
    {
        x = 0;

        print(y + "标记");
    }

    public InterstitialAdTest m_ReLoadInterstitialFBAds;

    public void Start()
    {
        SetBannerPosition();

#if UNITY_ANDROID
        string appId = "ADMOB_APP_ID";

        MobileAds.SetiOSAppPauseOnBackground(true);

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
#endif

    }

    private float deltaTime = 0.0f;
    public void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    private string adsID;
    private string interstitialAdsID;

    public void OnGUI()
    {
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    public void RequestBanner(string placementID)
    {

#if UNITY_ANDROID

        // Clean up banner ad before creating a new one.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }

        // Create a 320x50 banner at the bottom of the screen.
        this.bannerView = new BannerView(placementID, AdSize.Banner, AdPosition.Bottom);

        // Register for ad events.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        // Load a banner ad.
        this.bannerView.LoadAd(this.CreateAdRequest());

#endif
    }

    public void RequestInterstitial(string placementID)
    {

        this.interstitialAdsID = placementID;


#if UNITY_ANDROID
        print(placementID + "标记");
        // Clean up interstitial ad before creating a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Create an interstitial.
        this.interstitial = new InterstitialAd(placementID);

        // Register for ad events.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        this.interstitial.LoadAd(this.CreateAdRequest());

#endif
    }


    public void RequestRewardBasedVideo(string placementID)
    {

        this.adsID = placementID;


#if UNITY_ANDROID
        print(placementID + "标记ID");

        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), placementID);
#endif
    }


    public void ShowInterstitial()
    {

        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            print("播放+标记");
        }
        else
        {
            print("Interstitial is not ready yet+标记");
        }
    }

    public void ShowRewardBasedVideo()
    {

        print("准备播放Google广告标记2");

#if UNITY_ANDROID
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
            print("播放+标记标记2");
        }
        else
        {
            print("Google广告没有准备，准备播放unity广告标记2");
            print("Reward based video ad is not ready yet+标记");

            UI_UnityAds.Instance.ShowUnityAd();
        }
#endif

    }
    #region RewardedVideo

    public int LoadUnityAdCount;
    private void ReLoadInterstitialFBAds()
    {
        m_ReLoadInterstitialFBAds.LoadInterstitial("FB_INTERSTITIAL_PLACEMENT_ID");
    }


    public void HandleAdLoaded(object sender, EventArgs args)
    {

        print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

        Invoke("WaiterBanner", 2);
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }
    public void WaiterBanner()
    {
        this.RequestBanner("ADMOB_BANNER_UNIT_ID");
    }
    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("加载成功回调+标记");
        AdmobModeCeShi.Instence.isInterstitialAdReady = true;

    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

        print("加载失败+标记: " + args.Message);

        if (interstitialAdsID == "ADMOB_INTERSTITIAL_UNIT_ID")
        {
            m_ReLoadInterstitialFBAds.LoadInterstitial("FB_INTERSTITIAL_PLACEMENT_ID_2");
        }


        if (interstitialAdsID == "ADMOB_INTERSTITIAL_UNIT_ID_2")
        {
            LoadUnityAdCount++;
            if (LoadUnityAdCount <= 1)
            {
                Invoke("ReLoadInterstitialFBAds", 10);
            } 

        }

    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("插屏广告播放+标记");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("插屏广告关闭+标记");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received+标记");
    }


    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("激励广告加载成功+标记");
        AdmobModeCeShi.Instence.isRewardedAdReady = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("激励广告加载失败+标记: " + args.Message);

        if (adsID == "ADMOB_REWARDED_UNIT_ID")
        {
            print("加载unity 广告+标记");
            UI_UnityAds.Instance.LoadUnityAd();
        }

        print(adsID);

    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        UI_UnityAds.Instance.ContinueClick = 0;
        print("激励广告播放+标记");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received+标记");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received+标记");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;


        print("HandleRewardBasedVideoRewarded event received for+标记 "
                        + amount.ToString() + " " + type);

        SendCommonEvent.Instance.SendEvent_AD(ShowResult_Ad.Finished);

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received+标记");
    }

    #endregion

}
