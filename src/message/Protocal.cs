/*
 * Converts packed integers into floats and ground-plane positions, using a fixed scale of two
 * decimal places.
 */
using UnityEngine;

namespace message
{
    public class Protocal
    {
        private const float F32TOINT_FACTOR = 100f;
        public static float Int2Float(int v)
        {
            return v / F32TOINT_FACTOR;
        }

        public static Vector3 Int2Position(int v)
        {
            // Integer division splits the value into x and z, and each part is then divided by
            // 100. For 12345678, x = 1234 → 12.34 and z = 5678 → 56.78, with y always 0. For
            // negative input both parts truncate toward zero.
            return new Vector3(Int2Float(v / 10000), 0, Int2Float(v % 10000));
        }
    }
}
