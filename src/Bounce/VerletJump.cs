using UnityEngine;

namespace Bounce
{
    /// <summary>
    /// The ball's movement settings. Gravity is the asset in use; OriginalGravity is the one it
    /// returns to.
    /// </summary>
    [System.Serializable]
    public class VerletJump
    {
        public BasicGravity Gravity;
        public BasicGravity OriginalGravity;
        public Vector2 maxStrafeSpeed;
        public float xVelocityStrafeAcceleration;
        public float underMaxStrafeSpeedLimit;
        public float underMaxStrafeSpeedAccelerationMultiplier;
        public float neutralInputAcceleration;
        public float playerDeltaTimeMultiplier;
    }
}
