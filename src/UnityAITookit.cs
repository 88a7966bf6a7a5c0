/*
 * Starts and stops TAIToolkit. It attaches a UnityLogListener after init so the toolkit's log
 * lines, including the init message, reach Debuger.
 */
using TsiU;

public class UnityAITookit
{
    public static void Init()
    {
        TAIToolkit.Init();
        TSingleton<TLogger>.Instance.AddLogListener(new UnityLogListener());
        TLogger.INFO("Unity_AITookit initialization");
    }

    public static void Uninit()
    {
        TLogger.INFO("Unity_AITookit uninitialization");
        TAIToolkit.Uninit();
    }
}
