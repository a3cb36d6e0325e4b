/*
 * Stand-ins for the Facebook Audience Network loaders (InterstitialAdTest, RewardedVideoAdTest) and
 * the Umeng analytics SDK (UmengAnalytics): not those SDKs, only the members this project calls.
 * The loaders print the load and its answer under AdFill; analytics prints each event it is sent.
 */
using UnityEngine;

public class InterstitialAdTest : MonoBehaviour
{
    public void LoadInterstitial(string placementId)
    {
        print("Facebook interstitial " + placementId + (AdFill.HasFill ? " loaded" : " has no fill"));
    }
}

public class RewardedVideoAdTest : MonoBehaviour
{
    public void LoadRewardedVideo(string placementId)
    {
        print("Facebook rewarded video " + placementId + (AdFill.HasFill ? " loaded" : " has no fill"));
    }
}

public class UmengAnalytics : MonoBehaviour
{
    public static UmengAnalytics Instence;

    void Awake()
    {
        Instence = this;
    }

    public void AnalyticsEvent(string eventId)
    {
        print("Analytics event: " + eventId);
    }
}
