/*
 * Which reward an ad is watched for; UI_UnityAds.AdvertisingAwards compares two of them.
 */
public enum AdEnum
{
    None,
    OffLine,
    OpenBox,
}
