// Stand-in for the platform SDK's Unity side (FNSdk, FNSdkCallbackUnity, FNSdkSupportFunction): not an agent build, so the calls reach no platform and do nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FNSdkSupportFunction
{
    FUNC_showPlatformExitDialog,
}

public class FNSdk
{
    private static FNSdk s_instance;

    public static FNSdk Instance()
    {
        if (s_instance == null)
        {
            s_instance = new FNSdk();
        }
        return s_instance;
    }

    public void SetDebug(string debug)
    {
    }

    public void SetAndroidCallbackUnityObjectName(string objectName)
    {
    }

    public void InitSupportFuncCallBackUnity()
    {
    }

    public void Login()
    {
    }

    public void SwitchUser()
    {
    }

    public void HideFloatBar()
    {
    }

    public void ShowExitDialog()
    {
    }

    public void ReleaseSDKAndExitApp()
    {
    }

    public void LogLoginFinish(string uid)
    {
    }

    public void LogSelectServer(string level, string agentId, string serverId)
    {
    }

    public void LogEnterGame(string roleId, string roleName, string level, string serverId, string serverName)
    {
    }

    public void LogCreateRole(string roleId, string roleName, string serverId, string serverName)
    {
    }

    public void LogRoleLevel(string level, string serverId)
    {
    }
}

// The scene object the SDK's messages would come to; it holds the listeners added for each message name.
public class FNSdkCallbackUnity : MonoBehaviour
{
    public const char SeparatorChar = '&';

    private readonly Dictionary<string, Action<string>> _listeners = new Dictionary<string, Action<string>>();

    public static FNSdkCallbackUnity Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void AddListener(string name, Action<string> listener)
    {
        Action<string> existing;
        _listeners.TryGetValue(name, out existing);
        _listeners[name] = existing + listener;
    }

    // No platform is present, so no function of it is supported.
    public bool IsSupportFunction(FNSdkSupportFunction function)
    {
        return false;
    }
}
