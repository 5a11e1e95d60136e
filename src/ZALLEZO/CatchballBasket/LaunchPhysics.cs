/*
 * Computes the initial 2D velocity that carries a projectile from start to target in a given time
 * under Physics2D gravity, with zero horizontal velocity when the target is within 0.2 units
 * horizontally.
 */
namespace ZALLEZO.CatchballBasket
{
    using UnityEngine;
    
    public static class LaunchPhysics
    {
        public static Vector2 CalculateLaunchVelocity(Vector2 start, Vector2 target, float time)
        {
            Vector2 offset = target - start;
            float gravity = Physics2D.gravity.magnitude;
            // From dy = vy*t - g*t²/2; e.g. dy 2, t 1, g 9.81 gives 2 + 4.905 = 6.905.
            float verticalVelocity = offset.y / time + 0.5f * gravity * time;
            if (IsVerticallyAligned(start, target)) {
                return new Vector2(0f, verticalVelocity);
            }
            return new Vector2(offset.x / time, verticalVelocity);
        }

        private static bool IsVerticallyAligned(Vector2 start, Vector2 target)
        {
            Vector2 projected = new Vector2(target.x, start.y);
            return Vector2.Distance(projected, start) < AlignmentThreshold;
        }

        private static float AlignmentThreshold = 0.2f;
    }
}
