// Stand-in for the Umeng analytics SDK (Umeng.Analytics): nothing is collected or sent, so the calls do nothing.
namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
        }

        public static void SetLogEnabled(bool value)
        {
        }
    }
}
