/*
 * Shows one daily task slot and pays its reward. Start takes the task id for slot dayTaskIndex
 * from ControllerDayTask, loads its config and draws progress from the matching DayTaskSaveDB
 * counter. OnEnable redraws the slot on later openings. The draw button spawns a coin animation
 * and hands the reward text and this item to the shared GotTaskAward popup. The popup's confirm
 * then calls back GotTaskAward here, which stores the finish flag, pays the coins and sends the
 * task's analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayTaskItem : MonoBehaviour
{
    public int SelfId = 1;
    public int dayTaskIndex;
    public e_taskType E_TaskType = e_taskType.AllPlayGame;
    /// <summary>
    /// Set to 1 once the stored count reaches the target, otherwise 0. LoadCurrentTaskFinishCount
    /// sets it and CurrentTaskFinishRate reads it.
    /// </summary>
    public int currentState;
    int needFinishCount;
    int currentTaskFinishCount;
    long currentTaskAwardCoin;
    float sliderValue;
    public Text m_SliderText;
    public Slider m_Slider;
    public Text m_TastDirctionText;
    public Text m_awardCoinText;
    public Text m_CoinHuiText;

    public Text m_AllCoinText;
    [Tooltip("任务完成")]
    public GameObject m_CanGetImageObj;
    [Tooltip("未完成")]
    public GameObject m_NotFinishImageObj;
    public GameObject m_AddCoinPanel;

    public GotTaskAward m_GotTaskAward;
    public Button m_DrawButton;
    public GameObject m_DayTaskText;
   
    GameDayTaskDataTableInfo Info;
    string coin = string.Empty;
    public Animator m_CoinAnimator;
    public Transform m_TaskPanel;
    Animator m_coin;
    /// <summary>
    /// Stays 0 until Start has run, which lets OnEnable skip a redraw before Info is loaded.
    /// </summary>
    int count;
    long CurrentAllCoinCount;
    public string m_TaskEventId;
    int aveAddCoin;
    #region 生命周期
    private void OnEnable()
    {
        m_DayTaskText.SetActive(true);
        // Unity calls OnEnable before Start on first activation, when Info is still unset. The
        // first draw is therefore left to Start.
        if (count > 0)
        {
            SetTaskInfo();
        }
    }
    // Use this for initialization
    void Start ()
    {
        // The reward is half the stored base: the default 1000 gives 500 coins and a count-up step
        // of 125.
        currentTaskAwardCoin = DayTaskSaveDB.GetDayTaskICoin / 2;
        aveAddCoin = (int)(currentTaskAwardCoin / 4);
        m_DrawButton.onClick.AddListener(ClickGetAwardBtn);
        CheckTaskFinish();
        count = 1;
    }

    /// <summary>
    /// 任务完成度监测
    /// </summary>
    void CheckTaskFinish()
    {
        // dayTaskIndex selects slot 0, 1 or 2 in the controller's id list. That id picks the
        // config row, and with it the task type and target count.
        SelfId = ControllerDayTask.Instence.DayTaskIdList[dayTaskIndex];
        Info = LoadGameConfigDB.Instance.GetDayTaskInfo(SelfId);
        E_TaskType = Info.e_TaskType;
        needFinishCount = Info.FristNeedFinishTaskCount;
        SetTaskInfo();
    }
    void SetTaskInfo()
    {
        // The {0:C0} format shows the value as currency in the current culture with no decimals.
        m_AllCoinText.text = string.Format("{0:C0}", PlayerAccountDB.GetAllCoin);
        m_TastDirctionText.text = Info.EnDirection_1;
        // Integer division picks the label. 500 shows as "500", while 1500 gives 1 and shows as
        // "1k".
        if(currentTaskAwardCoin/1000 > 0)
       
        {
            coin = (currentTaskAwardCoin / 1000)+"k";
        }
        else
        {
            coin = currentTaskAwardCoin.ToString();
        }
        m_awardCoinText.text = coin;
        m_CoinHuiText.text = coin;
        LoadCurrentTaskFinishCount(E_TaskType);
        // Progress is capped at the target before this division, so the slider stays between 0 and
        // 1. For example, 7 of 20 gives 0.35.
        sliderValue = (float)currentTaskFinishCount / needFinishCount;
        m_Slider.value = sliderValue;
        m_SliderText.text = currentTaskFinishCount + "/" + needFinishCount;
        CurrentTaskFinishRate();
        AwardGot();
    }
    #endregion

    #region 检查任务完成进度
    /// <summary>
    /// 获取当前任务的完成度
    /// </summary>
    void LoadCurrentTaskFinishCount(e_taskType e_TaskType)
    {
        // Each task type reads its own running counter and sets the analytics event id that is
        // sent on a claim.
        switch (e_TaskType)
        {
            case e_taskType.LookAd:
                m_TaskEventId = "DaliyTask_LookAds_5";
               currentTaskFinishCount= DayTaskSaveDB.GetAllLookAds;
            break;
            case e_taskType.AllPlayGame:
                m_TaskEventId = "DaliyTask_Complete_20_games";
                currentTaskFinishCount = DayTaskSaveDB.GetAllPlayGame;
                break;
            case e_taskType.Perfact:
                m_TaskEventId = "DaliyTask_Perfact_2";
                currentTaskFinishCount = DayTaskSaveDB.GetAllPerfact;
                break;
            case e_taskType.UpDepth:
                m_TaskEventId = "DaliyTask_UpDepth";
                currentTaskFinishCount = DayTaskSaveDB.GetUpDepth;
                break;
            case e_taskType.UpNet:
                m_TaskEventId = "DaliyTask_UpNet";
                currentTaskFinishCount = DayTaskSaveDB.GetUpNet;
                break;
            case e_taskType.UpOffline:
                m_TaskEventId = "DaliyTask_UpOffLine";
                currentTaskFinishCount = DayTaskSaveDB.GetUpOffLine;
                break;
            case e_taskType.GoldFishCount:
                m_TaskEventId = "DaliyTask_GoldFish_5";
                currentTaskFinishCount = DayTaskSaveDB.GetAllSpecailFishCount;
                break;
            case e_taskType.OpenBox:
                m_TaskEventId = "DaliyTask_OpenBox";
                currentTaskFinishCount = DayTaskSaveDB.GetAllOpenBox;
                break;
        }

        // Counts above the target are capped, so 25 games against a target of 20 show 20/20 and
        // mark the task claimable.
        if (currentTaskFinishCount >= needFinishCount)
        {
            currentTaskFinishCount = needFinishCount;
            currentState = 1;
        }
        else
        {
            currentState = 0;
        }
    }
    /// <summary>
    /// 当前任务的完成进度
    /// </summary>
    void CurrentTaskFinishRate()
    {

        if (currentState == 0)
        {
            m_NotFinishImageObj.SetActive(true);
            m_CanGetImageObj.SetActive(false);
            m_AddCoinPanel.SetActive(false);
        }
        else
        {
            m_NotFinishImageObj.SetActive(false);
            m_CanGetImageObj.SetActive(true);
            m_AddCoinPanel.SetActive(false);
        }
    }


    void AwardGot()
    {
        // Each slot checks only its own stored flag and hides itself once claimed, so claimed
        // tasks stay hidden when the panel is reopened.
        if(dayTaskIndex==0&&DayTaskSaveDB.GetFirstDayTaskIdFinish==1)
        {
            Debug.Log("任务领取了");
            this.gameObject.SetActive(false);
        }
        if (dayTaskIndex == 1 && DayTaskSaveDB.GetDaySecoedTaskIdFinish == 1)
        {
            Debug.Log("任务领取了");
            this.gameObject.SetActive(false);
        }
        if (dayTaskIndex == 2 && DayTaskSaveDB.GetDayThreeTaskIdFinish == 1)
        {
            Debug.Log("任务领取了");
            this.gameObject.SetActive(false);
        }
        // The header text is hidden on every redraw that finds all three flags set.
        if (DayTaskSaveDB.GetFirstDayTaskIdFinish == 1 &&DayTaskSaveDB.GetDaySecoedTaskIdFinish == 1 && DayTaskSaveDB.GetDayThreeTaskIdFinish == 1)
        {
            m_DayTaskText.SetActive(false);
          
        }
    }
    #endregion

    #region 领取奖励
    /// <summary>
    /// Nothing is paid here. A copy of the coin animator is placed under m_TaskPanel at (0, 60, 0),
    /// and the popup waits for its confirm to call GotTaskAward.
    /// </summary>
    void ClickGetAwardBtn()
    {
        Debug.Log("点击领取奖励按钮");
        VoiceContorller.Instence.PlayDianjiBtn();
        m_AddCoinPanel.SetActive(true);
        m_coin = Instantiate(m_CoinAnimator);
        m_coin.gameObject.SetActive(true);
        m_coin.transform.SetParent(m_TaskPanel);
        m_coin.transform.localScale = Vector3.one;
        m_coin.transform.localPosition = new Vector3(0, 60, 0);
        m_GotTaskAward.SetCuCoin(coin, this.gameObject.GetComponent<DayTaskItem>(),true,null);
    }
	/// <summary>
	/// The slot's finish flag is stored first, so the all-done check and the controller reload
	/// below both run after it.
	/// </summary>
	public void GotTaskAward()
    {
        if(dayTaskIndex==0)
        {
            DayTaskSaveDB.SetFirstDayTaskIdFinish(1);
        }
        if(dayTaskIndex==1)
        {
            DayTaskSaveDB.SetDaySecoedTaskIdFinish(1);
        }
        if (dayTaskIndex == 2)
        {
            DayTaskSaveDB.SetDayThreeTaskIdFinish(1);
        }
        // The finish event is sent once, on the claim that sets the last of the three flags.
        if (DayTaskSaveDB.GetFirstDayTaskIdFinish == 1 && DayTaskSaveDB.GetDaySecoedTaskIdFinish == 1 && DayTaskSaveDB.GetDayThreeTaskIdFinish == 1)
        {
            m_DayTaskText.SetActive(false);
            if (UmengAnalytics.Instence != null)
            {
                UmengAnalytics.Instence.AnalyticsEvent("DaliyTaskFinish");
            }
        }
        ControllerDayTask.Instence.LoadDayTaskDB();
        this.gameObject.SetActive(false);
        m_AddCoinPanel.SetActive(false);
        m_coin.Play("Task_cion");
        // The total before payment is kept as the starting value for OneAddCoin's count-up.
        CurrentAllCoinCount = PlayerAccountDB.GetAllCoin;
        if (UmengAnalytics.Instence != null)
        {
            UmengAnalytics.Instence.AnalyticsEvent(m_TaskEventId);
        }
        // The spawned coin is destroyed after 1 s, and the total text is refreshed from storage
        // after 0.4 s.
        Invoke("DestoryCoin", 1f);
        PlayerAccountDB.SetAllCoin(currentTaskAwardCoin);
        UI_GameController.Instence.SetTextNumber();
        UI_GameController.Instence.SetDownCoin();
        VoiceContorller.Instence.PlayCoinFly();
        Invoke("ShowCurrentAllCoin", 0.4f);
    }
    void DestoryCoin()
    {
        Debug.Log("xiaohui");
        Destroy(m_coin.gameObject);
    }
    void ShowCurrentAllCoin()
    {
        m_AllCoinText.text = string.Format("{0:C0}", PlayerAccountDB.GetAllCoin);
    }
    /// <summary>
    /// Each call adds one step to the shown total and subtracts it from currentTaskAwardCoin. With
    /// 500 and a step of 125, four calls reach 0; the fifth shows the stored total and cancels
    /// further OneAddCoin invokes.
    /// </summary>
    void OneAddCoin()
    {
        if (currentTaskAwardCoin > 0)
        {
            CurrentAllCoinCount += aveAddCoin;
            m_AllCoinText.text = string.Format("{0:C0}", CurrentAllCoinCount);
            currentTaskAwardCoin -= aveAddCoin;
        }
        else
        {
            m_AllCoinText.text = string.Format("{0:C0}", PlayerAccountDB.GetAllCoin); 
            this.CancelInvoke("OneAddCoin");
        }
    }
    #endregion

  
}
