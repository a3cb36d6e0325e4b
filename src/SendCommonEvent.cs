/*
 * Turns an ad's result into game progress: a finished ad counts as one watched ad, the counter that
 * the LookAd daily task reads.
 */
public class SendCommonEvent
{
    static SendCommonEvent instance;

    static public SendCommonEvent Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SendCommonEvent();
            }
            return instance;
        }
    }

    public void SendEvent_AD(ShowResult_Ad result)
    {
        if (result == ShowResult_Ad.Finished)
        {
            DayTaskSaveDB.SetAllLookAds(1);
        }
    }
}
