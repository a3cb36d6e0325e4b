/*
 * Confirm popup shared by daily and achievement tasks. SetCuCoin shows the reward and records
 * which item and which kind to pay, and either button sends the claim back to that item.
 */
using UnityEngine;
using UnityEngine.UI;
public class GotTaskAward : MonoBehaviour
{
    public Button m_GotButton;
    public Button m_GotPanelBtn;
    public Text m_currentCoinText;
    DayTaskItem m_DayTaskItem;
    AchiveTaskItem m_AchiveTaskItem;
    bool isDayTask;

    void Start ()
    {
        m_GotButton.onClick.AddListener(ClickGotBtn);
        m_GotPanelBtn.onClick.AddListener(ClickGotBtn);
    }

    public void SetCuCoin(string coin, DayTaskItem dayTaskItem, bool isDay, AchiveTaskItem achiveTaskItem)
    {
        m_currentCoinText.text = "+$" + coin;
        m_DayTaskItem = dayTaskItem;
        m_AchiveTaskItem = achiveTaskItem;
        isDayTask = isDay;
    }

    public void ClickGotBtn()
    {
        Debug.Log("加钱");
        if (isDayTask)
        {
            m_DayTaskItem.GotTaskAward();
        }
        else
        {
            m_AchiveTaskItem.GotTaskAward();
        }
        // After each claim, returning is blocked for one second. The overall finished-task count
        // is advanced for both kinds of task.
        ControllerDayTask.Instence.IsCanReturn = false;
        AchiveTaskSaveDB.SetAllFinishTaskCount(1);
        Invoke("SetCanClickReturn", 1f);

    }

    void SetCanClickReturn()
    {
        ControllerDayTask.Instence.IsCanReturn = true;
    }
}
