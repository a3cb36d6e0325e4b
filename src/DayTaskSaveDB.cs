/*
 * Keeps the daily-task progress counters, task ids, claim flags, reward base and last-played date
 * in PlayerPrefs. Every getter rereads PlayerPrefs and overwrites its static field, so the stored
 * value, not the field, is what counts between calls. Counter setters clear to 0 on a negative
 * argument and otherwise step the stored value up. Id and flag setters write their argument as
 * given. GetChangeDayTask compares the saved date with today and clears the two per-day counters
 * when the day has changed.
 */
using System;
using System.Globalization;
using UnityEngine;



public class DayTaskSaveDB
{

    /// <summary>
    /// Task ids start at 1 to match the getter defaults. The first get or set of each one replaces
    /// this value.
    /// </summary>
    static private int m_FirstDayTaskId = 1;
    static private int m_DaySecoedTaskId = 1;
    static private int m_DayThreeTaskId = 1;
    static private int m_DayThreeTaskIdFinish = 1;

    static private int m_UpDepth;
    static private int m_UpNet;
    static private int m_UpOffLine;
    static private int m_AllSpecailFishCount;
    static private int m_AllPerfact;
    static private int m_AllOpenBox;
    static private int m_AllPlayGame;
    static private int  m_AllLookAds;
    static private int m_FirstDayTaskIdFinish;
    static private int m_DaySecoedTaskIdFinish;
    /// <summary>
    /// Base coin amount for daily task rewards, held as a long.
    /// </summary>
    static private long m_DayTaskICoin;
    static private int m_TodayPlayTimer;
    static private int m_TodayPlayGameCount;
    static private int m_AllPlayTimer;

    /// <summary>
    /// Returns 0 when the key has never been written.
    /// </summary>
    static public int GetUpDepth
    {
        get
        {
            m_UpDepth = PlayerPrefs.GetInt("UpDepth", 0);
            return m_UpDepth;
        }
    }

    /// <summary>
    /// A negative v resets the count to 0. Any other v, including 0, adds exactly one to the stored
    /// value, so SetUpDepth(5) on a stored 2 saves 3. The UpNet, UpOffLine, special fish, play
    /// game, look ads and play timer setters follow the same pattern.
    /// </summary>
    static public void SetUpDepth(int v)
    {
        if (v < 0)
        {
            m_UpDepth = 0;
        }
        else
        {
            m_UpDepth = GetUpDepth;
            m_UpDepth++;
        }
        PlayerPrefs.SetInt("UpDepth", m_UpDepth);

    }


    static public int GetUpNet
    {
        get
        {
            m_UpNet = PlayerPrefs.GetInt("UpNet", 0);
            return m_UpNet;
        }
    }

    static public void SetUpNet(int v)
    {
        if (v < 0)
        {
            m_UpNet = 0;
        }
        else
        {
            m_UpNet = GetUpNet;
            m_UpNet++;
        }
        PlayerPrefs.SetInt("UpNet", m_UpNet);

    }

    static public int GetUpOffLine
    {
        get
        {
            m_UpOffLine = PlayerPrefs.GetInt("UpOffLine", 0);
            return m_UpOffLine;
        }
    }

    static public void SetUpOffLine(int v)
    {
        if (v < 0)
        {
            m_UpOffLine = 0;
        }
        else
        {
            m_UpOffLine = GetUpOffLine;
            m_UpOffLine++;
        }
        PlayerPrefs.SetInt("UpOffLine", m_UpOffLine);

    }


    static public int GetAllSpecailFishCount
    {
        get
        {
            m_AllSpecailFishCount = PlayerPrefs.GetInt("AllSpecailFishCount", 0);
            return m_AllSpecailFishCount;
        }
    }

    static public void SetAllSpecailFishCount(int v)
    {
        if (v < 0)
        {
            m_AllSpecailFishCount = 0;
        }
        else
        {
            m_AllSpecailFishCount = GetAllSpecailFishCount;
            m_AllSpecailFishCount++;
        }
        PlayerPrefs.SetInt("AllSpecailFishCount", m_AllSpecailFishCount);

    }


    static public int GetAllPerfact
    {
        get
        {
            m_AllPerfact = PlayerPrefs.GetInt("AllPerfact", 0);
            return m_AllPerfact;
        }
    }

    /// <summary>
    /// Unlike the one-step counters, this adds v itself. A stored 3 followed by SetAllPerfact(2)
    /// saves 5, and SetAllPerfact(0) rewrites the same value.
    /// </summary>
    static public void SetAllPerfact(int v)
    {
        if (v < 0)
        {
            m_AllPerfact = 0;
        }
        else
        {
            m_AllPerfact = GetAllPerfact;
            m_AllPerfact +=v;
        }
        PlayerPrefs.SetInt("AllPerfact", m_AllPerfact);

    }

    static public int GetAllOpenBox
    {
        get
        {
            m_AllOpenBox = PlayerPrefs.GetInt("AllOpenBox", 0);
            return m_AllOpenBox;
        }
    }

    /// <summary>
    /// Adds v the same way as SetAllPerfact. A negative v clears the count instead of subtracting.
    /// </summary>
    static public void SetAllOpenBox(int v)
    {
        if (v < 0)
        {
            m_AllOpenBox = 0;
        }
        else
        {
            m_AllOpenBox = GetAllOpenBox;
            m_AllOpenBox +=v;
        }
        PlayerPrefs.SetInt("AllOpenBox", m_AllOpenBox);

    }

    static public int GetAllPlayGame
    {
        get
        {
            m_AllPlayGame = PlayerPrefs.GetInt("AllPlayGame", 0);
            return m_AllPlayGame;
        }
    }

    static public void SetAllPlayGame(int v)
    {
        if (v < 0)
        {
            m_AllPlayGame = 0;
        }
        else
        {
            m_AllPlayGame = GetAllPlayGame;
            m_AllPlayGame++;
        }
        PlayerPrefs.SetInt("AllPlayGame", m_AllPlayGame);

    }

    static public int GetAllLookAds
    {
        get
        {
            m_AllLookAds = PlayerPrefs.GetInt("AllLookAds", 0);
            return m_AllLookAds;
        }
    }

    static public void SetAllLookAds(int v)
    {
        if (v < 0)
        {
            m_AllLookAds = 0;
        }
        else
        {
            m_AllLookAds = GetAllLookAds;
            m_AllLookAds++;
        }
        PlayerPrefs.SetInt("AllLookAds", m_AllLookAds);

    }


    /// <summary>
    /// Task ids read as 1 when nothing is stored. The id setters write v with no range check.
    /// </summary>
    static public int GetFirstDayTaskId
    {
        get
        {
            m_FirstDayTaskId = PlayerPrefs.GetInt("FirstDayTaskId", 1);
            return m_FirstDayTaskId;
        }
    }

    static public void SetFirstDayTaskId(int v)
    {

        m_FirstDayTaskId = v;
        PlayerPrefs.SetInt("FirstDayTaskId", m_FirstDayTaskId);

    }



    static public int GetDaySecoedTaskId
    {
        get
        {
            m_DaySecoedTaskId = PlayerPrefs.GetInt("DaySecoedTaskId", 1);
            return m_DaySecoedTaskId;
        }
    }

    static public void SetDaySecoedTaskId(int v)
    {

        m_DaySecoedTaskId = v;
        PlayerPrefs.SetInt("DaySecoedTaskId", m_DaySecoedTaskId);

    }



    static public int GetDayThreeTaskId
    {
        get
        {
            m_DayThreeTaskId = PlayerPrefs.GetInt("DayThreeTaskId", 1);
            return m_DayThreeTaskId;
        }
    }

    static public void SetDayThreeTaskId(int v)
    {

        m_DayThreeTaskId = v;
        PlayerPrefs.SetInt("DayThreeTaskId", m_DayThreeTaskId);

    }

  

    /// <summary>
    /// Finish flags read as 0 when unset. DayTaskItem treats 1 as meaning that slot's reward has
    /// already been claimed.
    /// </summary>
    static public int GetFirstDayTaskIdFinish
    {
        get
        {
            m_FirstDayTaskIdFinish = PlayerPrefs.GetInt("FirstDayTaskIdFinish", 0);
            return m_FirstDayTaskIdFinish;
        }
    }

    static public void SetFirstDayTaskIdFinish(int v)
    {

        m_FirstDayTaskIdFinish = v;
        PlayerPrefs.SetInt("FirstDayTaskIdFinish", m_FirstDayTaskIdFinish);

    }

    static public int GetDaySecoedTaskIdFinish
    {
        get
        {
            m_DaySecoedTaskIdFinish = PlayerPrefs.GetInt("DaySecoedTaskIdFinish", 0);
            return m_DaySecoedTaskIdFinish;
        }
    }

    static public void SetDaySecoedTaskIdFinish(int v)
    {

        m_DaySecoedTaskIdFinish = v;
        PlayerPrefs.SetInt("DaySecoedTaskIdFinish", m_DaySecoedTaskIdFinish);

    }


    /// <summary>
    /// Stored under the key ThreeDayTaskIdFinish, whose word order differs from the property name.
    /// Any direct read of this flag must use the same key.
    /// </summary>
    static public int GetDayThreeTaskIdFinish
    {
        get
        {
            m_DayThreeTaskIdFinish = PlayerPrefs.GetInt("ThreeDayTaskIdFinish", 0);
            return m_DayThreeTaskIdFinish;
        }
    }

    static public void SetDayThreeTaskIdFinish(int v)
    {

        m_DayThreeTaskIdFinish = v;
        PlayerPrefs.SetInt("ThreeDayTaskIdFinish", m_DayThreeTaskIdFinish);

    }

    /// <summary>
    /// PlayerPrefs has no long type, so the value is kept as text and parsed back. An unsaved value
    /// reads as 1000.
    /// </summary>
    static public long GetDayTaskICoin
    {
        get
        {
            m_DayTaskICoin = long.Parse(PlayerPrefs.GetString("DayTaskICoin", "1000"));
            return m_DayTaskICoin;
        }
    }

    static public void SetDayTaskICoin(long v)
    {
        // Values under 1000 are raised to 1000, so SetDayTaskICoin(250) stores 1000.
        if(v < 1000)
        {
            v = 1000;
        }
        m_DayTaskICoin = v;
        PlayerPrefs.SetString("DayTaskICoin", m_DayTaskICoin.ToString());

    }

    /// <summary>
    /// Saves the local time as text in the invariant culture's format. GetChangeDayTask reads it back
    /// with the same culture, so a change of device language or region between sessions still reads it.
    /// </summary>
    static public void SaveDate()
    {
        DateTime nowDate = System.DateTime.Now;
        PlayerPrefs.SetString("Today", nowDate.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Returns 1 when a new calendar day has begun and 0 otherwise. A missing date counts as a new
    /// day and is saved. Only year, month and day are compared: a date saved at 23:59 and checked
    /// at 00:01 the next day gives 1. Because the date is resaved on a change, a second call on the
    /// same day gives 0.
    /// </summary>
    static public int GetChangeDayTask()
    {
        string savedDateText = PlayerPrefs.GetString("Today", null);
        Debug.Log(savedDateText);
        if (string.IsNullOrEmpty(savedDateText))
        {
            SaveDate();
            return 1;
        }
        else
        {
            DateTime saveDate = DateTime.Parse(savedDateText, CultureInfo.InvariantCulture);
            DateTime nowDate = System.DateTime.Now;
            Debug.Log(saveDate);
            Debug.Log(nowDate);
            if (saveDate.Year != nowDate.Year || saveDate.Month != nowDate.Month || saveDate.Day != nowDate.Day)
            {
                SaveDate();
                // Only the two per-day counters are cleared here. The running totals, task ids and
                // finish flags keep their stored values.
                SetTodayPlayTimer(-1);
                SetTodayPlayGameCount(-1);
              
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    static public int GetTodayPlayTimer
    {
        get
        {
            m_TodayPlayTimer = PlayerPrefs.GetInt("TodayPlayTimer", 0);
            return m_TodayPlayTimer;
        }
    }

    /// <summary>
    /// GetChangeDayTask passes -1 to reset this at a day change. Any other v adds one.
    /// </summary>
    static public void SetTodayPlayTimer(int v)
    {
        if(v < 0)
        {
            m_TodayPlayTimer = 0;
        }
      else
        {
            m_TodayPlayTimer = GetTodayPlayTimer;
            m_TodayPlayTimer+= 1;
            Debug.Log(m_TodayPlayTimer);
        }
        PlayerPrefs.SetInt("TodayPlayTimer", m_TodayPlayTimer);

    }

    static public int GetTodayPlayGameCount
    {
        get
        {
            m_TodayPlayGameCount = PlayerPrefs.GetInt("TodayPlayGameCount", 0);
            return m_TodayPlayGameCount;
        }
    }

    static public void SetTodayPlayGameCount(int v)
    {
        if (v < 0)
        {
            m_TodayPlayGameCount = 0;
        }
        else
        {
            m_TodayPlayGameCount = GetTodayPlayGameCount;
            m_TodayPlayGameCount += 1;
        }
        PlayerPrefs.SetInt("TodayPlayGameCount", m_TodayPlayGameCount);

    }

    static public int GetAllPlayTimer
    {
        get
        {
            m_AllPlayTimer = PlayerPrefs.GetInt("AllPlayTimer", 0);
            return m_AllPlayTimer;
        }
    }

    /// <summary>
    /// All-time play counter with the same one-step pattern; GetChangeDayTask never clears it.
    /// </summary>
    static public void SetAllPlayTimer(int v)
    {
        if (v < 0)
        {
            m_AllPlayTimer = 0;
        }
        else
        {
            m_AllPlayTimer  = GetAllPlayTimer;
            m_AllPlayTimer++;
        }
        PlayerPrefs.SetInt("AllPlayTimer", m_AllPlayTimer);

    }
}
