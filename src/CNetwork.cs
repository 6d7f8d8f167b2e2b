/*
 * Tells whether Unity reports any kind of internet reachability at all.
 */
using UnityEngine;

public class CNetwork
{
    public static bool isNetworkConnected()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
