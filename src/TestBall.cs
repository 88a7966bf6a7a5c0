/*
 * Moves the object as a ball each frame. BallPhysics predicts the next position and velocity over
 * Time.deltaTime, and the path from the last position is tested against the pitch collision
 * planes. On the first hit the ball is pushed out along the plane normal and its velocity is
 * reflected.
 */
using RennoTro;
using UnityEngine;

public class TestBall : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 lastPos;
    public Vector3 startVelocity;
    public float futureTime;
    float radius = 0.2f;
    MatchContextData contextData;

    void Start()
    {
        startVelocity = new Vector3(150f, 5, 0f);
        contextData = new MatchContextData();
        contextData.initPitchCollision();

        lastPos = transform.position;
    }

    void Update()
    {
        startPos = lastPos;
        Vector3 simulate;
        Vector3 simVelocity;
        BallPhysics.Instance.PredictBallState(startPos, startVelocity, Time.deltaTime, out simulate, out simVelocity);
        Vector3 currpost;
        Vector3 normalv;
        bool collided = false;
        float k;
        foreach (CollisionPlane collision in contextData.pitchCollision)
        {
            collision.IsCollided(startPos, simulate, out currpost, out normalv, out k, out collided);
            if (collided)
            {
                simulate = currpost + normalv * radius;
                // Keeps the reflected direction but scales the speed by the k returned from the
                // plane, so a k below 1 slows the ball.
                simVelocity = GetReflectedVector(simVelocity, normalv).normalized * simVelocity.magnitude * k;
                Debuger.Log("collided...");
                break;
            }
        }
        // Only the drawn position is raised by 0.5; lastPos keeps the simulated height for the
        // next step.
        transform.position = simulate + new Vector3(0, 0.5f, 0);
        startVelocity = simVelocity;
        lastPos = simulate;
    }

    Vector3 GetReflectedVector(Vector3 v, Vector3 n)
    {
        Vector3 nn = n.normalized;
        // Mirrors v about the plane as v - 2(n·v)n, so v = (1,-1,0) with n = (0,1,0) gives
        // (1,1,0).
        return v - nn * (Vector3.Dot(nn, v) * 2);
    }
    void OnGUI()
    {

    }
}
