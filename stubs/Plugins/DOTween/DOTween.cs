// Stand-in for DOTween (namespace DG.Tweening): the game only imports the namespace, so nothing of it is used.
namespace DG.Tweening
{
    internal static class DOTweenNamespace
    {
    }
}
