// Stand-in for the local notification plug-in's LocalNotificationManager: logs the regular
// reminder it would schedule.
using UnityEngine;

public class LocalNotificationManager
{
    private static LocalNotificationManager sInstance;

    public static LocalNotificationManager NotificationInstance
    {
        get { return sInstance ?? (sInstance = new LocalNotificationManager()); }
    }

    /// <summary>Seconds after the last play when the reminder fires.</summary>
    public int RegularNotificationTime
    {
        set { Debug.Log("LocalNotification: reminder after " + value + " s"); }
    }

    public string RegularNotificationMsg
    {
        set { Debug.Log("LocalNotification: reminder text \"" + value + "\""); }
    }
}
