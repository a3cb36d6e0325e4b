/*
 * Keeps the player's coin total in PlayerPrefs. PlayerPrefs has no long type, so the total is kept
 * as text, like DayTaskSaveDB.GetDayTaskICoin. SetAllCoin adds its argument to the stored total.
 */
using UnityEngine;

public class PlayerAccountDB
{
    static private long m_AllCoin;

    /// <summary>
    /// An unsaved total reads as 0.
    /// </summary>
    static public long GetAllCoin
    {
        get
        {
            m_AllCoin = long.Parse(PlayerPrefs.GetString("AllCoin", "0"));
            return m_AllCoin;
        }
    }

    static public void SetAllCoin(long v)
    {
        m_AllCoin = GetAllCoin;
        m_AllCoin += v;
        PlayerPrefs.SetString("AllCoin", m_AllCoin.ToString());
    }
}
