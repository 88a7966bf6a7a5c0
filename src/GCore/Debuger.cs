/*
 * GCore's name for the game's log front; every member is the global Debuger's.
 */
namespace GCore
{
    public class Debuger : global::Debuger
    {
    }
}
