// Stand-in for UnityEngine's Screen, SystemInfo and QualitySettings: a 1280x720 landscape screen and a plain device description.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            // Fixed values here, while Unity reports the size of the current window or display.
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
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

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
        }
    }
}
