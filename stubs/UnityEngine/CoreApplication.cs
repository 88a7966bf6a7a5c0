// Stand-in for UnityEngine's Application: platform, paths, frame rate, log hooks, Quit (sets EngineHost.QuitRequested).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback s_LegacyCallback;
        private static RuntimePlatform? s_Platform;

        public static event LogCallback logMessageReceived;

        [Obsolete("use logMessageReceived")]
        public static void RegisterLogCallback(LogCallback handler)
        {
            s_LegacyCallback = handler;
        }

        // The thread running the frames; log hooks hear only its messages, as in Unity.
        internal static System.Threading.Thread s_MainThread;

        internal static void Dispatch(string condition, string stackTrace, LogType type)
        {
            if (s_MainThread != null && System.Threading.Thread.CurrentThread != s_MainThread)
            {
                return;
            }
            LogCallback a = s_LegacyCallback;
            LogCallback b = logMessageReceived;
            try
            {
                if (a != null)
                {
                    a(condition, stackTrace, type);
                }
                if (b != null)
                {
                    b(condition, stackTrace, type);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[log hook failed] " + e);
            }
        }

        // Linux player by default; env UNITY_PLATFORM (e.g. Android) overrides it.
        public static RuntimePlatform platform
        {
            get
            {
                if (s_Platform == null)
                {
                    RuntimePlatform p;
                    string env = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                    s_Platform = !string.IsNullOrEmpty(env) && Enum.TryParse(env, true, out p) ? p : RuntimePlatform.LinuxPlayer;
                }
                return s_Platform.Value;
            }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>
        /// Starts at 0 in this stub, unlike Unity, whose default is -1, meaning the platform's
        /// default frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; }

        public static string persistentDataPath
        {
            get
            {
                string p = EngineHost.PersistentDataPath;
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string dataPath
        {
            get { return Path.GetDirectoryName(EngineHost.ResourcesPath.TrimEnd('/', '\\')); }
        }

        /// <summary>
        /// Always reports a local-network connection in this stub, unlike Unity, which reports the
        /// device's actual reachability, including NotReachable when offline.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void Quit()
        {
            if (EngineHost.QuitRequested)
            {
                return;
            }
            foreach (GameObject go in EngineHost.LiveObjects().ToArray())
            {
                if (!go.m_Destroyed)
                {
                    Messages.SendToObject(go, "OnApplicationQuit", null);
                }
            }
            EngineHost.QuitRequested = true;
        }

        internal static void ResetState()
        {
            s_LegacyCallback = null;
            logMessageReceived = null;
            targetFrameRate = 0;
        }
    }
}
