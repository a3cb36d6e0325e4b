/*
 * One row of the daily-task table: the task id, its type, the count that finishes it and the
 * English direction text.
 */
public class GameDayTaskDataTableInfo
{
    public int Id;
    public e_taskType e_TaskType;
    public int FristNeedFinishTaskCount;
    public string EnDirection_1;
}
