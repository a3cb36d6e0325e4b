/*
 * Drives the ad flows through the scene's text commands and checks what they print, the ad-ready
 * flags, which hint panels are visible and the stored watched-ad counter. Each test starts from
 * SceneTest's empty store with fill on, may turn AdFill.HasFill off, calls Load to build the
 * scene, then issues Run lines such as "call Class Method arg" or "wait seconds". Count tallies a
 * substring over everything printed so far, so each expected count includes lines from earlier
 * steps of the same test.
 */
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : SceneTest
{
    [Fact]
    public void GoogleRewardedVideo_CountsAWatchedAdInTheLookAdTask()
    {
        // Stores ids 2, 1 and 3 for today so that Load keeps them; slot 0 of the task panel then
        // shows task 2, which the last assertion expects to read 1/5 after one watched ad.
        SameDay(2, 1, 3);
        Load();
        Run("call UI_GoogleADShow RequestRewardBasedVideo ADMOB_REWARDED_UNIT_ID");
        Assert.True(AdmobModeCeShi.Instence.isRewardedAdReady);
        // ContinueClick is set to 1 before the show so the assertion below can see the rewarded
        // flow reset it to 0.
        UI_UnityAds.Instance.ContinueClick = 1;
        Run("call UI_GoogleADShow ShowRewardBasedVideo");
        Assert.Equal(1, Count("Google ad ADMOB_REWARDED_UNIT_ID shows"));
        Assert.Equal(0, UI_UnityAds.Instance.ContinueClick);
        Assert.Equal(1, DayTaskSaveDB.GetAllLookAds);
        Run("click OpenTaskButton");
        Assert.Equal("1/5", Text("SliderText0"));
    }

    [Fact]
    public void GoogleRewardedVideo_WithoutFillFallsBackToUnityAndOneFacebookReload()
    {
        AdFill.HasFill = false;
        Load();
        // Three requests, each followed by five seconds: two use the same unit id and one uses
        // another id. Two Unity Ads loads are expected but only one Facebook no-fill line.
        Run("call UI_GoogleADShow RequestRewardBasedVideo ADMOB_REWARDED_UNIT_ID", "wait 5",
            "call UI_GoogleADShow RequestRewardBasedVideo ADMOB_REWARDED_UNIT_ID", "wait 5",
            "call UI_GoogleADShow RequestRewardBasedVideo OTHER_REWARDED_UNIT_ID", "wait 5");
        Assert.Equal(2, UI_UnityAds.Instance.LoadUnityAdCount);
        Assert.Equal(1, Count("Facebook rewarded video FB_REWARDED_PLACEMENT_ID has no fill"));
        Run("call UI_GoogleADShow ShowRewardBasedVideo");
        // With nothing filled, showing brings up the NoVideo notice and pays nothing.
        Assert.True(Visible("NoVideo"));
        Assert.Equal(0, DayTaskSaveDB.GetAllLookAds);
    }

    [Fact]
    public void Interstitial_ShowsWhenLoadedAndFallsBackToFacebookOtherwise()
    {
        Load();
        Run("call UI_GoogleADShow RequestInterstitial ADMOB_INTERSTITIAL_UNIT_ID", "call UI_GoogleADShow ShowInterstitial");
        Assert.True(AdmobModeCeShi.Instence.isInterstitialAdReady);
        Assert.Equal(1, Count("Google ad ADMOB_INTERSTITIAL_UNIT_ID shows"));
        AdFill.HasFill = false;
        // After fill is turned off, three requests over two unit ids and nine seconds give one
        // no-fill line for the _2 placement and none for the plain one. Only 20 seconds later does
        // the plain placement report no fill, once.
        Run("call UI_GoogleADShow RequestInterstitial ADMOB_INTERSTITIAL_UNIT_ID",
            "call UI_GoogleADShow RequestInterstitial ADMOB_INTERSTITIAL_UNIT_ID_2",
            "call UI_GoogleADShow RequestInterstitial ADMOB_INTERSTITIAL_UNIT_ID_2", "wait 9");
        Assert.Equal(1, Count("Facebook interstitial FB_INTERSTITIAL_PLACEMENT_ID_2 has no fill"));
        Assert.Equal(0, Count("Facebook interstitial FB_INTERSTITIAL_PLACEMENT_ID has no fill"));
        Run("wait 20");
        Assert.Equal(1, Count("Facebook interstitial FB_INTERSTITIAL_PLACEMENT_ID has no fill"));
    }

    [Fact]
    public void Banner_WithoutFillIsRequestedAgainAfterTwoSeconds()
    {
        AdFill.HasFill = false;
        Load();
        // The first failure appears within one second and a second one by the end of the next
        // second.
        Run("call UI_GoogleADShow RequestBanner ADMOB_BANNER_UNIT_ID", "wait 1");
        Assert.Equal(1, Count("Google ad ADMOB_BANNER_UNIT_ID has no fill"));
        Run("wait 1");
        Assert.Equal(2, Count("Google ad ADMOB_BANNER_UNIT_ID has no fill"));
    }

    [Fact]
    public void UnityAds_InitializeLoadShowAndHandleEachResult()
    {
        Load();
        // Loading the scene alone initializes Unity Ads and writes the game id into DebugText.
        Assert.Contains("init gameid:UNITY_GAME_ID", Text("DebugText"));
        Run("call UI_UnityAds LoadUnityAd", "call UI_UnityAds ShowUnityAd");
        Assert.True(AdmobModeCeShi.Instence.isRewardedAdReady);
        Assert.Equal(1, Count("Unity Ads shows rewardedVideo"));
        Assert.Equal(1, DayTaskSaveDB.GetAllLookAds);
        // A Skipped result keeps the counter at 1 and shows no hint, while Failed opens the
        // NoVideo notice.
        Run("call UI_UnityAds HandleShowResult Skipped");
        Assert.Equal(1, DayTaskSaveDB.GetAllLookAds);
        Assert.False(Visible("HintPanel"));
        Run("call UI_UnityAds HandleShowResult Failed");
        Assert.True(Visible("NoVideo"));
    }

    [Fact]
    public void UnityAds_WithoutFillReloadsFacebookOnceAfterFiveSeconds()
    {
        AdFill.HasFill = false;
        Load();
        // For four seconds after load and show, nothing is ready and no Facebook line is printed.
        // A second load plus ten seconds gives exactly one Facebook no-fill line, and Unity Ads
        // never shows.
        Run("call UI_UnityAds LoadUnityAd", "call UI_UnityAds ShowRewardAd", "call UI_UnityAds OnShowAd", "wait 4");
        Assert.False(AdmobModeCeShi.Instence.isRewardedAdReady);
        Assert.Equal(0, Count("Facebook rewarded video"));
        Run("call UI_UnityAds LoadUnityAd", "wait 10");
        Assert.Equal(1, Count("Facebook rewarded video FB_REWARDED_PLACEMENT_ID has no fill"));
        Assert.Equal(0, Count("Unity Ads shows"));
    }

    [Fact]
    public void Notices_ShowOneChildAndCloseReloadsAtMostOnceInTenSeconds()
    {
        Load();
        // children[i] is the hint child expected for notices[i]. For example, ADSNoNetWork at i =
        // 1 must show NoInter and hide the other two.
        string[] children = { "NoVideo", "NoInter", "NoInterToOffLine" };
        string[] notices = { "ADSFailed", "ADSNoNetWork", "OfflineSNoNetWork" };
        for (int i = 0; i < 3; i++)
        {
            Run("call UI_UnityAds " + notices[i]);
            Assert.True(Visible("HintPanel"));
            for (int j = 0; j < 3; j++)
            {
                Assert.Equal(i == j, Visible(children[j]));
            }
        }
        // This close path hides the panel without loading a Facebook rewarded video.
        Run("call UI_UnityAds NotRewardedAdcloseHintPanel");
        Assert.False(Visible("HintPanel"));
        Assert.Equal(0, Count("Facebook rewarded video"));
        // Closes nine seconds apart give one load, and another close one second later gives a
        // second load, so closing reloads at most once per ten seconds.
        Run("call UI_UnityAds closeHintPanel", "wait 9", "call UI_UnityAds closeHintPanel");
        Assert.Equal(1, Count("Facebook rewarded video FB_REWARDED_PLACEMENT_ID loaded"));
        Run("wait 1", "call UI_UnityAds closeHintPanel");
        Assert.Equal(2, Count("Facebook rewarded video FB_REWARDED_PLACEMENT_ID loaded"));
    }

    [Fact]
    public void AdvertisingAwards_RewardsOnTheSecondCallForTheSameKindOnly()
    {
        Load();
        UI_UnityAds ads = UI_UnityAds.Instance;
        // OpenBox's first call only shows NoVideo. The OffLine call between pays nothing and does
        // not stop the second OpenBox call from paying, which also resets ContinueClick.
        ads.CurrentAdEnum = AdEnum.OpenBox;
        Run("call UI_UnityAds AdvertisingAwards");
        Assert.True(Visible("NoVideo"));
        ads.CurrentAdEnum = AdEnum.OffLine;
        Run("call UI_UnityAds AdvertisingAwards");
        Assert.Equal(0, DayTaskSaveDB.GetAllLookAds);
        ads.CurrentAdEnum = AdEnum.OpenBox;
        Run("call UI_UnityAds AdvertisingAwards");
        Assert.Equal(1, DayTaskSaveDB.GetAllLookAds);
        Assert.Equal(0, ads.ContinueClick);
    }
}
