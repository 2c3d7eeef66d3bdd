// Stand-in for the SDK's logger: writes through Debug.Log.
using UnityEngine;

public static class PhoenixDebug
{
    public static void Log(string message) => Debug.Log(message);

    public static void Log(string tag, string message) => Debug.Log("[" + tag + "] " + message);
}
