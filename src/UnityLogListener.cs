/*
 * Forwards TLogger messages to Debuger, colouring warnings yellow, errors red and info blue. Any
 * other channel keeps the normal colour.
 */
using TsiU;

public class UnityLogListener : TILoggerListener
{
    public void log(string msg, TLogger.LOGGER_CHANNEL channel)
    {
        LogColor color = LogColor.normal;
        if (channel == TLogger.LOGGER_CHANNEL.WARNING)
        {
            color = LogColor.yellow;
        }
        else if (channel == TLogger.LOGGER_CHANNEL.ERROR)
        {
            color = LogColor.red;
        }
        else if (channel == TLogger.LOGGER_CHANNEL.INFO)
        {
            color = LogColor.blue;
        }

        Debuger.Log(msg, color);
    }
}
