/*
 * The older name of TsiU's singleton: deriving keeps one static instance per T, so
 * EvveMex.TSingleton<T>.Instance and TsiU.TSingleton<T>.Instance are the same object.
 */
namespace EvveMex
{
    public class TSingleton<T> : TsiU.TSingleton<T> where T : class, new()
    {
    }
}
