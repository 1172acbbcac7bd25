/*
 * Routes log calls by platform. On Android and iOS all three levels go to DebugManager.Log and
 * Debug.Log, so errors and warnings lose their level on device. On other platforms each message
 * keeps its own Unity level.
 */
using UnityEngine;

public static class Debug_ger
{
    /// <summary>
    /// ToString is called on message, so it must not be null.
    /// </summary>
    public static void Log(object message)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DebugManager.Log(message.ToString());
            Debug.Log(message.ToString());
        }
        else
        {
            Debug.Log(message.ToString());
        }
    }
    
    public static void LogError(object message)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DebugManager.Log(message.ToString());
            Debug.Log(message.ToString());
        }
        else
        {
            Debug.LogError(message.ToString());
        }
    }
    
    public static void LogWarning(object message)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DebugManager.Log(message.ToString());
            Debug.Log(message.ToString());
        }
        else
        {
            Debug.LogWarning(message.ToString());
        }
    }
}
