/*
 * Holds whether an interstitial and a rewarded ad are loaded; the ad scripts set and read them.
 */
using UnityEngine;

public class AdmobModeCeShi : MonoBehaviour
{
    public static AdmobModeCeShi Instence = null;
    public bool isInterstitialAdReady;
    public bool isRewardedAdReady;

    void Awake()
    {
        Instence = this;
    }
}
