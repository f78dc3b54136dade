using UnityEngine;

namespace Bounce
{
    /// <summary>
    /// Pulls harder, by fallingMultiplier, while the ball moves along the gravity than against it.
    /// </summary>
    public class AdvancedGravity : BasicGravity
    {
        public float fallingMultiplier = 1;

        public override Vector2 Force(Vector2 velocity, float deltaTime)
        {
            if (Vector2.Dot(velocity, acceleration) > 0)
            {
                return acceleration * fallingMultiplier;
            }
            return acceleration;
        }
    }
}
