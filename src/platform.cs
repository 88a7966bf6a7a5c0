/*
 * Name of the platform folder that downloaded and shipped asset bundles live under.
 */
using UnityEngine;

public class platform
{
    public static string platformString
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "ios";
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                return "android";
            }
            return "win";
        }
    }
}
