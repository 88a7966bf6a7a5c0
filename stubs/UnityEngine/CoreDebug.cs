// Stand-in for UnityEngine's Debug: log lines go to stderr and to Application's log hooks.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message, null);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message, null);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message, null);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (stackTrace == null)
            {
                // Plain Log lines get an empty stack trace here; Unity passes one for them too
                // under its default stack-trace settings.
                stackTrace = type == LogType.Log ? "" : new StackTrace(2, false).ToString();
            }
            string prefix = type == LogType.Log ? "" : "[" + type + "] ";
            try
            {
                Console.Error.WriteLine(prefix + text);
                if (type == LogType.Exception)
                {
                    Console.Error.WriteLine(stackTrace);
                }
            }
            catch (Exception)
            {
            }
            Application.Dispatch(text, stackTrace, type);
        }
    }
}
