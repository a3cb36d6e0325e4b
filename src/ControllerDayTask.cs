/*
 * Owns today's three daily task ids. Awake loads them: on a new day (GetChangeDayTask gives 1) it
 * draws three different ids, stores them, and clears the claim flags and the task counters. The
 * open button shows the task panel and the return button hides it while IsCanReturn is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllerDayTask : MonoBehaviour
{
    public static ControllerDayTask Instence = null;
    public List<int> DayTaskIdList = new List<int>();
    /// <summary>
    /// GotTaskAward sets this false for one second after each claim.
    /// </summary>
    public bool IsCanReturn = true;
    public GameObject m_DayTaskPanel;
    public Button m_OpenButton;
    public Button m_ReturnButton;
    const int DayTaskKindCount = 8;

    void Awake()
    {
        Instence = this;
        LoadDayTaskDB();
    }

    void Start()
    {
        m_OpenButton.onClick.AddListener(OpenDayTaskPanel);
        m_ReturnButton.onClick.AddListener(ClickReturnBtn);
    }

    public void LoadDayTaskDB()
    {
        if (DayTaskSaveDB.GetChangeDayTask() == 1)
        {
            List<int> ids = new List<int>();
            while (ids.Count < 3)
            {
                int id = Random.Range(1, DayTaskKindCount + 1);
                if (!ids.Contains(id))
                {
                    ids.Add(id);
                }
            }
            DayTaskSaveDB.SetFirstDayTaskId(ids[0]);
            DayTaskSaveDB.SetDaySecoedTaskId(ids[1]);
            DayTaskSaveDB.SetDayThreeTaskId(ids[2]);
            DayTaskSaveDB.SetFirstDayTaskIdFinish(0);
            DayTaskSaveDB.SetDaySecoedTaskIdFinish(0);
            DayTaskSaveDB.SetDayThreeTaskIdFinish(0);
            DayTaskSaveDB.SetAllPlayGame(-1);
            DayTaskSaveDB.SetAllLookAds(-1);
            DayTaskSaveDB.SetAllPerfact(-1);
            DayTaskSaveDB.SetUpDepth(-1);
            DayTaskSaveDB.SetUpNet(-1);
            DayTaskSaveDB.SetUpOffLine(-1);
            DayTaskSaveDB.SetAllSpecailFishCount(-1);
            DayTaskSaveDB.SetAllOpenBox(-1);
        }
        DayTaskIdList.Clear();
        DayTaskIdList.Add(DayTaskSaveDB.GetFirstDayTaskId);
        DayTaskIdList.Add(DayTaskSaveDB.GetDaySecoedTaskId);
        DayTaskIdList.Add(DayTaskSaveDB.GetDayThreeTaskId);
    }

    void OpenDayTaskPanel()
    {
        m_DayTaskPanel.SetActive(true);
    }

    void ClickReturnBtn()
    {
        if (IsCanReturn)
        {
            m_DayTaskPanel.SetActive(false);
        }
    }
}
