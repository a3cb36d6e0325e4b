/*
 * Keeps the achievement progress in PlayerPrefs: the number of task rewards claimed so far. The
 * setter follows the DayTaskSaveDB counters: a negative v clears it, any other v adds one.
 */
using UnityEngine;

public class AchiveTaskSaveDB
{
    static private int m_AllFinishTaskCount;

    static public int GetAllFinishTaskCount
    {
        get
        {
            m_AllFinishTaskCount = PlayerPrefs.GetInt("AllFinishTaskCount", 0);
            return m_AllFinishTaskCount;
        }
    }

    static public void SetAllFinishTaskCount(int v)
    {
        if (v < 0)
        {
            m_AllFinishTaskCount = 0;
        }
        else
        {
            m_AllFinishTaskCount = GetAllFinishTaskCount;
            m_AllFinishTaskCount++;
        }
        PlayerPrefs.SetInt("AllFinishTaskCount", m_AllFinishTaskCount);
    }
}
