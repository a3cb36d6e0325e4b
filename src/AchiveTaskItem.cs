/*
 * One achievement slot. Its draw button shows once the number of claimed task rewards reaches
 * m_NeedFinishTaskCount; it opens the shared GotTaskAward popup, whose confirm calls GotTaskAward
 * here to pay m_AwardCoin. A paid slot is stored and stays hidden from then on.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchiveTaskItem : MonoBehaviour
{
    public long m_AwardCoin = 1000;
    public int m_NeedFinishTaskCount = 3;
    public Button m_DrawButton;
    public GotTaskAward m_GotTaskAward;

    string GotKey
    {
        get { return "AchiveTaskGot" + m_NeedFinishTaskCount; }
    }

    void Start()
    {
        m_DrawButton.onClick.AddListener(ClickDrawBtn);
        if (PlayerPrefs.GetInt(GotKey, 0) == 1)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        m_DrawButton.gameObject.SetActive(AchiveTaskSaveDB.GetAllFinishTaskCount >= m_NeedFinishTaskCount);
    }

    void ClickDrawBtn()
    {
        VoiceContorller.Instence.PlayDianjiBtn();
        m_GotTaskAward.gameObject.SetActive(true);
        m_GotTaskAward.SetCuCoin(m_AwardCoin.ToString(), null, false, this);
    }

    public void GotTaskAward()
    {
        PlayerPrefs.SetInt(GotKey, 1);
        PlayerAccountDB.SetAllCoin(m_AwardCoin);
        UI_GameController.Instence.SetTextNumber();
        UI_GameController.Instence.SetDownCoin();
        VoiceContorller.Instence.PlayCoinFly();
        m_GotTaskAward.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
