// Stand-in for the rest of the USpeak plugin (namespaces Core, Core.Cam, Interface): the game imports them but uses none of their types.
namespace MoPhoGames.USpeak.Core
{
    internal static class CoreNamespace
    {
    }
}

namespace MoPhoGames.USpeak.Core.Cam
{
    internal static class CamNamespace
    {
    }
}

namespace MoPhoGames.USpeak.Interface
{
    internal static class InterfaceNamespace
    {
    }
}
