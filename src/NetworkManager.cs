/*
 * Reports a connection whenever Application.internetReachability is anything other than
 * NotReachable.
 */
using UnityEngine;

public class NetworkManager
{
    public static NetworkManager Instance { get; } = new NetworkManager();

    public bool IsConnect => Application.internetReachability != NetworkReachability.NotReachable;
}
