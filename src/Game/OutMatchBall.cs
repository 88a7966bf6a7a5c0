/*
 * Moves the ball while play is stopped by stepping BallPhysics prediction each frame and bouncing
 * it off pitch collision shapes. Init builds the collision data and must run before Step. Start
 * seeds the velocity and position from a Ball. Positions are kept at the ball's bottom point and
 * raised by Ball.defaultRadius when written back.
 */
using UnityEngine;

namespace Game
{
    public class OutMatchBall : Singleton<OutMatchBall>
    {
        Vector3 startVelocity;
        Vector3 startPos;
        Vector3 lastPos;
        float radius = 0.3f;
        Ball _ball;
        RennoTro.MatchContextData contextData;
        public void Init()
        {
            contextData = new RennoTro.MatchContextData();
            contextData.initPitchCollision();
        }
        public void Start(Ball ball)
        {
            _ball = ball;
            startVelocity = _ball.Veclocity;
            // Stores the bottom point: the centre lowered by the default radius.
            lastPos = _ball.transform.position - new Vector3(0, Ball.defaultRadius, 0);
        }
        public void Step()
        {
            startPos = lastPos;
            Vector3 endPos, endVelocity;
            Singleton<BallPhysics>.Instance.PredictBallState(startPos, startVelocity, Time.deltaTime, out endPos, out endVelocity);
            Vector3 outpoint, planeNormal;
            float directionScale;
            bool collided = false;
            // Colliders are tested in list order, and only the first one hit this frame is
            // applied.
            foreach (var c in contextData.pitchCollision)
            {
                c.IsCollided(startPos, endPos, out outpoint, out planeNormal, out directionScale, out collided);
                if (collided)
                {
                    // The end point is pushed out from the contact along the normal by the 0.3
                    // radius.
                    endPos = outpoint + planeNormal * radius;
                    // Speed is kept and then scaled by directionScale along the mirrored
                    // direction.
                    endVelocity = GetReflectedVector(endVelocity, planeNormal).normalized * endVelocity.magnitude * directionScale;
                    Debuger.Log("collided...");
                    break;
                }
            }
            _ball.transform.position = endPos + new Vector3(0, Ball.defaultRadius, 0);
            _ball.rotationUpdate(Time.deltaTime, endVelocity);
            _ball.UpdateShadow();
            startVelocity = endVelocity;
            lastPos = endPos;
        }
        private Vector3 GetReflectedVector(Vector3 v,Vector3 n)
        {
            Vector3 normalizeNormal=n.normalized;
            // Mirrors v across the plane. Example: v=(3,-4,0) with n=(0,1,0) gives (3,4,0).
            return v - normalizeNormal * (Vector3.Dot(normalizeNormal, v) * 2);
        }
    }
}
