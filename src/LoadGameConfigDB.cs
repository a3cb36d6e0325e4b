/*
 * Reads the game's config tables. The daily-task table is Resources/DayTaskTable.txt: a header
 * line, then one tab-separated row per task with its id, task type, needed count and direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoadGameConfigDB
{
    static LoadGameConfigDB instance;
    Dictionary<int, GameDayTaskDataTableInfo> dayTaskInfos = new Dictionary<int, GameDayTaskDataTableInfo>();

    static public LoadGameConfigDB Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LoadGameConfigDB();
                instance.LoadDayTaskTable();
            }
            return instance;
        }
    }

    void LoadDayTaskTable()
    {
        string[] lines = Resources.Load<TextAsset>("DayTaskTable").text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].TrimEnd('\r').Split('\t');
            if (cells.Length < 4)
            {
                continue;
            }
            GameDayTaskDataTableInfo info = new GameDayTaskDataTableInfo();
            info.Id = int.Parse(cells[0]);
            info.e_TaskType = (e_taskType)Enum.Parse(typeof(e_taskType), cells[1]);
            info.FristNeedFinishTaskCount = int.Parse(cells[2]);
            info.EnDirection_1 = cells[3];
            dayTaskInfos[info.Id] = info;
        }
    }

    public GameDayTaskDataTableInfo GetDayTaskInfo(int id)
    {
        return dayTaskInfos[id];
    }
}
