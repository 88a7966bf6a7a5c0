// Stand-in for the Standard Assets' Joystick: the game uses only its AxisOption choice (which axes a stick drives).
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour
    {
        public enum AxisOption
        {
            Both,
            OnlyHorizontal,
            OnlyVertical,
        }
    }
}
