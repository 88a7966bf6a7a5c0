/*
 * The game namespace's name for the global Singleton: deriving keeps one static instance per T,
 * so Game.Singleton<T>.Instance and Singleton<T>.Instance are the same object.
 */
namespace Game
{
    public class Singleton<T> : global::Singleton<T> where T : class, new()
    {
    }
}
