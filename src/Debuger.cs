/*
 * The game's log front: Log, LogWarning and LogError go to Unity's console while EnableLog is
 * on, a colour given to Log wrapping the message in a rich-text colour tag.
 */
using UnityEngine;

public class Debuger
{
    public static bool EnableLog = true;

    /// <summary>
    /// Colour for lines that mark an event rather than report a value.
    /// </summary>
    public const LogColor kLogLine = LogColor.w_yellow;

    protected Debuger()
    {
    }

    public static void Log(object message)
    {
        Log(message, LogColor.NONE);
    }

    public static void Log(object message, LogColor color)
    {
        if (!EnableLog)
        {
            return;
        }
        string text = message == null ? "Null" : message.ToString();
        string hex = ColorHex(color);
        Debug.Log(hex == null ? text : "<color=#" + hex + ">" + text + "</color>");
    }

    public static void LogWarning(object message)
    {
        if (EnableLog)
        {
            Debug.LogWarning(message);
        }
    }

    public static void LogError(object message)
    {
        if (EnableLog)
        {
            Debug.LogError(message);
        }
    }

    /// <summary>
    /// RGB hex for a colour, or null for the plain ones (NONE and normal).
    /// </summary>
    private static string ColorHex(LogColor color)
    {
        switch (color)
        {
            case LogColor.WHITE:
            case LogColor.white:
                return "ffffff";
            case LogColor.RED:
            case LogColor.red:
                return "ff0000";
            case LogColor.YELLOW:
            case LogColor.Yellow:
            case LogColor.yellow:
                return "ffff00";
            case LogColor.w_yellow:
                return "ffffaa";
            case LogColor.Green:
            case LogColor.green:
                return "00ff00";
            case LogColor.e_BrightGreenColor:
                return "66ff99";
            case LogColor.blue:
                return "0000ff";
            default:
                return null;
        }
    }
}
