using UnityEngine;

namespace RennoTro
{
    /// <summary>
    /// A moving player as the motion models see it: its current ground state and its movement
    /// limits (speeds in m/s, accelerations in m/s², angles in radians).
    /// </summary>
    public interface IPlayer
    {
        Vector3 GetPosition();
        Vector3 GetFacing();
        Vector3 GetVelocity();
        float GetMaxSpeedWhileTurning(float turningAngle);
        float GetMaxAcceleration(float speed);
        float GetMaxTurningAngularSpeed(float speed);
        float GetMaxDeacceleration(float speed);
    }
}
