// Stand-in for the TsiU toolkit's TLogger: hands each message to the registered listeners.
using System.Collections.Generic;

namespace TsiU
{
    public interface TILoggerListener
    {
        void log(string msg, TLogger.LOGGER_CHANNEL channel);
    }

    public class TLogger : TSingleton<TLogger>
    {
        public enum LOGGER_CHANNEL
        {
            INFO,
            WARNING,
            ERROR,
        }

        private readonly List<TILoggerListener> _listeners = new List<TILoggerListener>();

        public void AddLogListener(TILoggerListener listener)
        {
            if (listener != null && !_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }
        }

        internal void ClearLogListeners()
        {
            _listeners.Clear();
        }

        public void Log(string msg, LOGGER_CHANNEL channel)
        {
            foreach (TILoggerListener listener in _listeners.ToArray())
            {
                listener.log(msg, channel);
            }
        }

        public static void INFO(string msg)
        {
            Instance.Log(msg, LOGGER_CHANNEL.INFO);
        }
    }
}
