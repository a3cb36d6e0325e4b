/*
 * The one setting that all ad stand-ins share: whether an ad network has an ad to give. It starts
 * from the environment (ADS_FILL=0 means no fill, anything else or unset means fill), and a test
 * may set it in code. It is not part of any SDK.
 */
using System;

public static class AdFill
{
    public static bool HasFill = Environment.GetEnvironmentVariable("ADS_FILL") != "0";

    /// <summary>Calls each handler, skipping those of destroyed components, as after a scene unload.</summary>
    public static void Raise<T>(EventHandler<T> handlers, object sender, T args)
    {
        if (handlers == null)
        {
            return;
        }
        foreach (EventHandler<T> handler in handlers.GetInvocationList())
        {
            UnityEngine.Object target = handler.Target as UnityEngine.Object;
            if (target == null || !target.destroyed)
            {
                handler(sender, args);
            }
        }
    }
}
