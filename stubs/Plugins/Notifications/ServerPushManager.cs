// Stand-in for the push plug-in's ServerPushManager: a framework component that logs the push
// registration it would make.
using UnityEngine;

public class ServerPushManager : SyreVik.Framework.GameFramework
{
    void Awake()
    {
        Debug.Log("ServerPush: would register this device for push messages");
    }
}
