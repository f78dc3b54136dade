using UnityEngine;

namespace Bounce
{
    /// <summary>
    /// A constant pull; a zero acceleration makes a zero-G room.
    /// </summary>
    public class BasicGravity : ScriptableObject
    {
        public Vector2 acceleration;
        public Vector2 maxSpeed;

        public virtual Vector2 Force(Vector2 velocity, float deltaTime)
        {
            return acceleration;
        }

        /// <summary>
        /// Caps each axis at its maximum speed in either direction.
        /// </summary>
        public Vector2 ClampVelocity(Vector2 velocity)
        {
            return new Vector2(Mathf.Clamp(velocity.x, -maxSpeed.x, maxSpeed.x), Mathf.Clamp(velocity.y, -maxSpeed.y, maxSpeed.y));
        }
    }
}
