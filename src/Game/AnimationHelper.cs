namespace Game
{
    public class AnimationHelper
    {
        /// <summary>
        /// Offset of a mirrored animation's id over the one it mirrors (130 and 10130).
        /// </summary>
        public const int MirrorOffset = 10000;

        public static bool IsMirror(int animationId)
        {
            return animationId >= MirrorOffset;
        }
    }
}
