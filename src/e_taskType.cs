/*
 * The kinds of daily task. Each has its own DayTaskSaveDB counter and one row in the daily-task
 * table.
 */
public enum e_taskType
{
    AllPlayGame,
    LookAd,
    Perfact,
    UpDepth,
    UpNet,
    UpOffline,
    GoldFishCount,
    OpenBox,
}
