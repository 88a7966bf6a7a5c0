// Stand-in for the TsiU toolkit's TAIToolkit: start-up and shut-down of the toolkit.
namespace TsiU
{
    public static class TAIToolkit
    {
        public static void Init()
        {
        }

        // Shutting down drops the logger's listeners, so a later Init starts clean.
        public static void Uninit()
        {
            TSingleton<TLogger>.Instance.ClearLogListeners();
        }
    }
}
