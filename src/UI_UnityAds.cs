/*
 * Runs the Unity Ads side of the ad flow: the service is initialized once in Awake, rewarded
 * videos are shown, and each show result becomes either a reward event or a no-video notice.
 * ShowUnityAd is what the Google handler calls when its rewarded video is not loaded, and it gates
 * on the shared isRewardedAdReady flag in AdmobModeCeShi rather than on Unity Ads' own readiness.
 * LoadUnityAd sets that flag when a Unity video is ready and otherwise schedules one Facebook
 * rewarded reload. The notice methods pick which of three children of HintPanel is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using UnityEngine.Advertisements;

public class UI_UnityAds : MonoBehaviour
{
    public static UI_UnityAds Instance = null;

    public Text DeBugText;

    public GameObject HintPanel;
    public GameObject NoVideo;
    public GameObject NoInter;
    public GameObject NoInterToOffLine;

    public RewardedVideoAdTest m_ReLoadRewardedFBAds;

    
    public InterstitialAdTest m_ReLoadInterstitialFBAds;

    private string gameId = "UNITY_GAME_ID";

    /// <summary>
    /// Each ShowMsg call appends to this buffer and nothing clears it, so DeBugText shows every
    /// message since start, not only the latest.
    /// </summary>
    private StringBuilder messages = new StringBuilder();

    public AdEnum lastAdEnum;

    public AdEnum CurrentAdEnum;
    /// <summary>
    /// Holds 0 or 1 as a two-step state for AdvertisingAwards; the Google rewarded-video opening
    /// handler resets it to 0.
    /// </summary>
    public int ContinueClick;
    /// <summary>
    /// Counts LoadUnityAd misses; only the first miss schedules a Facebook reload, and no code here
    /// resets it.
    /// </summary>
    public int LoadUnityAdCount;

    public bool isRewardedAd;

    void Awake()
    {
        Instance = this;
        // The second argument turns test mode off.
        Advertisement.Initialize(gameId, false);
        ShowMsg(string.Format("init gameid:{0}", gameId));
    }

    // Use this for initialization
    void Start()
    {

    }

    void ShowMsg(string txt)
    {
        // With no debug Text assigned, messages are dropped, not buffered.
        if (DeBugText != null)
        {
            messages.AppendLine(txt);
            DeBugText.text = messages.ToString();
        }
    }

    public void OnShowAd()
    {
        // Checks the default placement; when it is not ready, nothing is shown or reported.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
            ShowMsg("Tiao Guo");

            Debug.Log("tiaoguo");
        }
    }

    public void ShowRewardAd()
    {
        print("准备播放unity广告标记2");
        try
        {
            string zoneId = "rewardedVideo";

            // When the placement is not ready, the call returns silently with no notice panel,
            // unlike ShowUnityAd.
            if (Advertisement.IsReady(zoneId))
            {
                ShowOptions options = new ShowOptions
                {
                    resultCallback = HandleShowResult
                };


                Advertisement.Show(zoneId, options);
                Debug.Log("ShowRewardAd+标记");

                Debug.Log("guankan2+标记");
            }
        }
        catch (System.Exception ex)
        {
            string str = string.Format("{0} ad error:{1}", Time.time, ex.Message);
            Debug.LogErrorFormat(str);

            Debug.Log(str);
        }

    }


    public void ShowUnityAd()
    {
        try
        {
            string zoneId = "rewardedVideo";

            // This flag is set by LoadUnityAd or by the Google rewarded load handler; when false,
            // the no-video notice opens instead.
            if (AdmobModeCeShi.Instence.isRewardedAdReady)
            {
                ShowOptions options = new ShowOptions
                {
                    resultCallback = HandleShowResult
                };

                Advertisement.Show(zoneId, options);
                Debug.Log("ShowRewardAd+标记");

                Debug.Log("guankan2+标记");
            }
            else
            {
                Debug.Log("Ad.IsReady is false");
                ADSFailed();
            }
        }
        catch (System.Exception ex)
        {
            string str = string.Format("{0} ad error:{1}", Time.time, ex.Message);
            Debug.LogErrorFormat(str);

            Debug.Log(str);
        }

    }

    public void LoadUnityAd()
    {

        string zoneId = "rewardedVideo";

        if (Advertisement.IsReady(zoneId))
        {
            Debug.Log("加载成功");
            AdmobModeCeShi.Instence.isRewardedAdReady = true;
        }
        else
        {
            // Example: the first miss takes the count to 1 and schedules a reload in 5 s; a second
            // miss makes it 2 and schedules nothing.
            LoadUnityAdCount++;
            if (LoadUnityAdCount <= 1)
            {
                Invoke("ReLoadRewardedFBAds", 5f);
            }
        }
    }

    private void ReLoadRewardedFBAds()
    {
        m_ReLoadRewardedFBAds.LoadRewardedVideo("FB_REWARDED_PLACEMENT_ID");
    }

    private void ReLoadInterstitialFBAds()
    {
        m_ReLoadInterstitialFBAds.LoadInterstitial("FB_INTERSTITIAL_PLACEMENT_ID");
    }

    //result
    public void HandleShowResult(ShowResult result)
    {
        print(result +"标记，unity广告播放结果标记2");
        switch (result)
        {
            // Only Finished grants the reward; Skipped ends with nothing, and Failed opens the
            // no-video notice.
            case ShowResult.Finished:
                Debug.Log("finished进入.+标记");

                SendCommonEvent.Instance.SendEvent_AD(ShowResult_Ad.Finished);

                Debug.Log("AD finish.+标记");

                break;
            case ShowResult.Skipped:
                Debug.Log("AD Skipped.+标记");

                break;
            case ShowResult.Failed:
                print("unity广告失败，准备打开无填充提示标记2");
                ADSFailed();
                Debug.Log("AD failed.+标记");
                break;
        }
    }

    public void ADSFailed()
    {
        print("无广告填充提示调用标记2");
        HintPanel.SetActive(true);
        NoInter.SetActive(false);
        NoVideo.SetActive(true);
        NoInterToOffLine.SetActive(false);
    }

    public void AdvertisingAwards()
    {
        // The first call shows the no-video notice and remembers the current ad kind; a second
        // call for the same kind sends the Finished reward and returns to 0, while a different
        // kind leaves the state at 1.
        if (ContinueClick == 0)
        {
            ContinueClick = 1;
            lastAdEnum = CurrentAdEnum;
            HintPanel.SetActive(true);
            NoInter.SetActive(false);
            NoVideo.SetActive(true);
            NoInterToOffLine.SetActive(false);
        }
        else if (ContinueClick == 1 && lastAdEnum == CurrentAdEnum)
        {
            SendCommonEvent.Instance.SendEvent_AD(ShowResult_Ad.Finished);
            ContinueClick = 0;
        }

    }
    /// <summary>
    /// Each notice method activates the panel and exactly one of its three children.
    /// </summary>
    public void ADSNoNetWork()
    {
        HintPanel.SetActive(true);
        NoVideo.SetActive(false);
        NoInter.SetActive(true);
        NoInterToOffLine.SetActive(false);
    }
    public void OfflineSNoNetWork()
    {
        HintPanel.SetActive(true);
        NoVideo.SetActive(false);
        NoInter.SetActive(false);
        NoInterToOffLine.SetActive(true);
    }


    public void closeHintPanel()
    {
        HintPanel.SetActive(false);
        // Example: a close at t=0 reloads and sets the count to 1; a close at t=4 only hides; once
        // the timer resets it at t=10, the next close reloads again.
        if (clickOkCount == 0)
        {
            ReLoadRewardedFBAds();
            clickOkCount++;
            Invoke("SetClickCountToZero", 10f);
        }

    }

    /// <summary>
    /// Hides the panel without the Facebook rewarded reload.
    /// </summary>
    public void NotRewardedAdcloseHintPanel()
    {
        HintPanel.SetActive(false);
    }

    private int clickOkCount;
    private void SetClickCountToZero()
    {
        clickOkCount = 0;
    }

}
