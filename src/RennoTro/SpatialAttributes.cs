using UnityEngine;

namespace RennoTro
{
    /// <summary>
    /// A player's state on the ground at one moment: position, facing and velocity.
    /// </summary>
    public class SpatialAttributes
    {
        public Vector3 position;
        public Vector3 facing;
        public Vector3 velocity;

        public SpatialAttributes()
        {
            position = Vector3.zero;
            facing = Vector3.zero;
            velocity = Vector3.zero;
        }

        public void Set(Vector3 p, Vector3 f, Vector3 v)
        {
            position = p;
            facing = f;
            velocity = v;
        }

        public void CopyFrom(SpatialAttributes other)
        {
            Set(other.position, other.facing, other.velocity);
        }
    }
}
