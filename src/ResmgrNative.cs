/*
 * Keeper of the local resource record (verLocal) and of the names of resource loads in
 * progress (taskState).
 */
using System.Collections.Generic;

public class ResmgrNative
{
    private static ResmgrNative _instance;

    public static ResmgrNative Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ResmgrNative();
            }
            return _instance;
        }
    }

    public LocalVersion verLocal = new LocalVersion();

    public List<string> taskState = new List<string>();
}
