/*
 * Detects when a point moving from one position to the next crosses a bounded, axis-aligned
 * rectangle. Plane stores a unit normal and an offset, and finds where a segment crosses it from
 * the front. CollisionPlane builds such a plane from a direction value and rejects crossings that
 * land outside its rectangle. For accepted hits it reports the normal and its attenuation setting.
 */
using UnityEngine;
using GCore;

namespace RennoTro
{
    // a wrapper class of a little bit more straight forward
    // infinity plane
    public class Plane
    {
        /// <summary>
        /// Unit length after Create. When Create gets a unit normal, as CollisionPlane gives it,
        /// Dot(p, normal) + d is zero for points on the plane and positive on the side the normal
        /// faces.
        /// </summary>
        Vector3 normal;

        // The normal.(equals n , n is normal in formula)
        // The distance to the plane in the direction of the normal (equlas d, ax+by+cz+d = 0, in here 'd' equals d).

        float d;  // d is opposited, both normal and d need to be opposited!

        public Plane()
        {

        }
        public static Plane Create(Vector3 position, Vector3 normal)
        {
            Plane p = new Plane();
            p.normal = normal.normalized;
            p.d = Vector3.Dot(-normal, position);

            return p;
        }

        public Vector3 GetNormal()
        {
            return normal;
        }


        // Get the intersection point between line and plane
        // if there's no intersection point, isIntersect is false
        // else cursor is the ratio of Mag(Point1-ThePointOnPlane) / Mag(Point2-Point1)
        public void IntersectSegment(Vector3 p1, Vector3 p2, out Vector3 outv, out float cursor, out bool isIntersect)
        {
            // Only segments moving against the normal count. A segment parallel to the plane, or
            // heading the way the normal points, is reported as no hit, so the plane can only be
            // hit from its front side.
            Vector3 t = p2 - p1;
            // if t*n >=0 means: p1->p2 vector is not the same direction to the normal vector, should false to intersect
            if (Vector3.Dot(t, normal) >= 0)
            {
                outv = Vector3.zero;
                cursor = 0.0f;
                isIntersect = false;
                return;
            }
            float f1 = Vector3.Dot(p1, normal) + d;
            float f2 = Vector3.Dot(p2, normal) + d;

            // Signed distances of opposite sign, or one of them zero, mean the segment reaches the
            // plane.
            isIntersect = (f1 * f2 <= 0);

            cursor = 0.0f;
            float tf = Mathf.Abs(f1) + Mathf.Abs(f2);
            if (isIntersect && !MathUnity.IsZero(tf))
            {
                // Fraction of the way from p1 to p2. For example, with normal +Y through the
                // origin, p1 at height 2 and p2 at −1 give f1 = 2, f2 = −1 and cursor 2/3, and the
                // lerp below lands at height 0.
                cursor = Mathf.Abs(f1) / tf;
            }

            // When both ends lie on the same side, cursor stays 0 and outv is p1, so callers must
            // read isIntersect rather than outv.
            outv = Vector3.Lerp(p1, p2, cursor);

            return;
        }

    }

    // The CollisionPlane is more like a 2DMesh plane collider, which can
    // perform collision for the point movement
    public class CollisionPlane
    {

            /// <summary>
            /// halfLength and halfWidth bound the hit rectangle around planePos along the two
            /// in-plane axes, in the order the direction's name lists them: X then Z for the XZ
            /// cases.
            /// </summary>
            Plane plane;
            Vector3 planePos;
            ECollisionPlaneDir planeDir;
            float halfLength = 0;
            float halfWidth = 0;      // For hard attenuation

            float reflectAttenuation = 0;  // For soft attenuation
    
            // More "directions"(I call it 'Characters' of Planes) shoud be added if needed   
            public CollisionPlane(Vector3 position, ECollisionPlaneDir planeDir, float length, float width, float reflectAttenuation)
            {
                this.planeDir = planeDir;
                planePos = position;

                Vector3 normal = Vector3.zero;

                // Each direction picks a world axis as the normal, and the N variants pick its
                // negative. Any other value leaves the normal at zero, which makes
                // IntersectSegment reject every segment.
                switch (planeDir)
                {
                    case ECollisionPlaneDir.ECollisionPlaneDir_XZ:
                        normal = MathUnity.Vector3_Y;
                        break;
                    case ECollisionPlaneDir.ECollisionPlaneDir_XY:
                        normal = MathUnity.Vector3_Z;
                        break;
                    case ECollisionPlaneDir.ECollisionPlaneDir_YZ:
                        normal = MathUnity.Vector3_X;
                        break;
                    case ECollisionPlaneDir.ECollisionPlaneDir_NXZ:
                        normal = MathUnity.Vector3_NY;
                        break;
                    case ECollisionPlaneDir.ECollisionPlaneDir_NXY:
                        normal = MathUnity.Vector3_NZ;
                        break;
                    case ECollisionPlaneDir.ECollisionPlaneDir_NYZ:
                        normal = MathUnity.Vector3_NX;
                        break;
                }
                halfLength = length * .5f;
                halfWidth = width * .5f;
                this.reflectAttenuation = reflectAttenuation;

                plane = Plane.Create(position, normal);
            }
            // Output the hit position and the reflection vector            
            public void IsCollided(Vector3 lastPos, Vector3 newPos, out Vector3 collidedPos, out Vector3 reflectionVector, out float reflectAttenuation, out bool isCollided)
            {
                float collideCursor;
                bool isIntersect;

                plane.IntersectSegment(lastPos, newPos, out collidedPos, out collideCursor, out isIntersect);

                if (!isIntersect)
                {
                    collidedPos = Vector3.zero;
                    reflectionVector = Vector3.zero;
                    reflectAttenuation = 0.0f;
                    isCollided = false;
                    return;
                }

                // if collided, check the boundary; then the result of collision detection is out of the bounding
                switch (planeDir)
                {
                    case ECollisionPlaneDir.ECollisionPlaneDir_XZ:
                    case ECollisionPlaneDir.ECollisionPlaneDir_NXZ:
                        // For example, a plane at the origin with length 10 and width 4 accepts
                        // hits with |x| ≤ 5 and |z| ≤ 2, edges included, and rejects one at x 5.1.
                        if (Mathf.Abs(collidedPos.x - planePos.x) > halfLength || Mathf.Abs(collidedPos.z - planePos.z) > halfWidth)
                        {
                            collidedPos = Vector3.zero;
                            reflectionVector = Vector3.zero;
                            reflectAttenuation = 0.0f;
                            isCollided = false;
                            return;
                        }
                        break;
                    case ECollisionPlaneDir.ECollisionPlaneDir_XY:
                    case ECollisionPlaneDir.ECollisionPlaneDir_NXY:
                        if (Mathf.Abs(collidedPos.x - planePos.x) > halfLength || Mathf.Abs(collidedPos.y - planePos.y) > halfWidth)
                        {
                            collidedPos = Vector3.zero;
                            reflectionVector = Vector3.zero;
                            reflectAttenuation = 0.0f;
                            isCollided = false;
                            return;
                        }
                        break;
                    case ECollisionPlaneDir.ECollisionPlaneDir_YZ:
                    case ECollisionPlaneDir.ECollisionPlaneDir_NYZ:
                        if (Mathf.Abs(collidedPos.y - planePos.y) > halfLength || Mathf.Abs(collidedPos.z - planePos.z) > halfWidth)
                        {
                            collidedPos = Vector3.zero;
                            reflectionVector = Vector3.zero;
                            reflectAttenuation = 0.0f;
                            isCollided = false;
                            return;
                        }
                        break;
                    default:
                        break;
                }

                // reflectionVector is the plane's unit normal, not a mirrored movement direction.
                // The attenuation is the constructor's value, passed through unchanged.
                reflectionVector = plane.GetNormal();
                reflectAttenuation = this.reflectAttenuation;
                isCollided = true;

                return;
            }
    }
}
