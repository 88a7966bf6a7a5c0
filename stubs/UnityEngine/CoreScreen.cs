// Stand-in for UnityEngine's Screen, SystemInfo and QualitySettings: a 1280x720 landscape screen and a plain device description.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public const int SleepTimeoutNeverSleep = -1;

        private static int s_Width = 1280;
        private static int s_Height = 720;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static float dpi
        {
            get { return 160f; }
        }

        public static bool fullScreen { get; set; }

        public static int sleepTimeout { get; set; }

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static bool autorotateToPortrait { get; set; }

        public static bool autorotateToPortraitUpsideDown { get; set; }

        public static bool autorotateToLandscapeLeft { get; set; } = true;

        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            SetResolution(width, height, fullscreen);
        }

        internal static void ResetState()
        {
            s_Width = 1280;
            s_Height = 720;
            fullScreen = false;
            sleepTimeout = 0;
            orientation = ScreenOrientation.LandscapeLeft;
        }
    }

    public static class SystemInfo
    {
        private static string s_Id;

        // Stable for this machine and user, hex like Unity's.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    using (SHA1 sha = SHA1.Create())
                    {
                        byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                        StringBuilder sb = new StringBuilder();
                        foreach (byte b in hash)
                        {
                            sb.Append(b.ToString("x2"));
                        }
                        s_Id = sb.ToString();
                    }
                }
                return s_Id;
            }
        }

        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        public static int systemMemorySize
        {
            get { return 4096; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        public static bool supportsAccelerometer
        {
            get { return false; }
        }
    }

    public static class QualitySettings
    {
        private static int s_Level = 2;

        public static string[] names
        {
            get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; }
        }

        public static int vSyncCount { get; set; }

        public static int antiAliasing { get; set; }

        public static int GetQualityLevel()
        {
            return s_Level;
        }

        public static void SetQualityLevel(int index)
        {
            s_Level = index;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = index;
        }

        internal static void ResetState()
        {
            s_Level = 2;
            vSyncCount = 0;
            antiAliasing = 0;
        }
    }
}
