/*
 * Ground-plane maths for the motion models and the ball. Angles are radians in the XZ plane,
 * measured from +X toward +Z, so a positive turn goes from +X to +Z; AngleToVector2D,
 * Vector2DToAngle, AngleBetween2DWithSign and RotateVectorAroundY all share that sense.
 * Vector3ZeroY (the vector dropped onto the ground) also serves as an extension method.
 */
using UnityEngine;

namespace GCore
{
    public static class MathUnity
    {
        public const float Epsilon = 1e-6f;

        public static readonly Vector3 Vector3_X = new Vector3(1, 0, 0);
        public static readonly Vector3 Vector3_Y = new Vector3(0, 1, 0);
        public static readonly Vector3 Vector3_Z = new Vector3(0, 0, 1);
        public static readonly Vector3 Vector3_NX = new Vector3(-1, 0, 0);
        public static readonly Vector3 Vector3_NY = new Vector3(0, -1, 0);
        public static readonly Vector3 Vector3_NZ = new Vector3(0, 0, -1);

        public static bool IsZero(float v, float epsilon = Epsilon)
        {
            return v <= epsilon && v >= -epsilon;
        }

        public static Vector3 Vector3ZeroY(this Vector3 v)
        {
            return new Vector3(v.x, 0, v.z);
        }

        /// <summary>
        /// Wraps an angle into -π..π (π itself stays π).
        /// </summary>
        public static float NormalizeAngleNegPIToPI(float angle)
        {
            float twoPI = Mathf.PI * 2;
            angle %= twoPI;
            if (angle > Mathf.PI)
            {
                angle -= twoPI;
            }
            else if (angle < -Mathf.PI)
            {
                angle += twoPI;
            }
            return angle;
        }

        public static float Vector2DToAngle(Vector3 v)
        {
            return Mathf.Atan2(v.z, v.x);
        }

        public static Vector3 AngleToVector2D(float angle)
        {
            return new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
        }

        /// <summary>
        /// Signed angle (-π..π) that turns the ground direction of from onto that of to.
        /// </summary>
        public static float AngleBetween2DWithSign(Vector3 from, Vector3 to)
        {
            float cross = from.x * to.z - from.z * to.x;
            float dot = from.x * to.x + from.z * to.z;
            return Mathf.Atan2(cross, dot);
        }

        /// <summary>
        /// Turns v about the Y axis by degrees in the same sense as the angles above; Y is kept.
        /// </summary>
        public static Vector3 RotateVectorAroundY(Vector3 v, float degrees)
        {
            float rad = degrees * Mathf.Deg2Rad;
            float c = Mathf.Cos(rad);
            float s = Mathf.Sin(rad);
            return new Vector3(v.x * c - v.z * s, v.y, v.x * s + v.z * c);
        }

        /// <summary>
        /// Unit ground direction from from to to, zero when they share a ground point.
        /// </summary>
        public static Vector3 GetDirection2D(Vector3 to, Vector3 from)
        {
            Vector3 d = Vector3ZeroY(to - from);
            return IsZero(d.sqrMagnitude) ? Vector3.zero : d.normalized;
        }

        public static float GetDistance2D(Vector3 a, Vector3 b)
        {
            return Vector3ZeroY(a - b).magnitude;
        }
    }
}
