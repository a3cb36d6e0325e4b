/*
 * How an ad ended, as the game's own event code sees it.
 */
public enum ShowResult_Ad
{
    Finished,
    Skipped,
    Failed,
}
