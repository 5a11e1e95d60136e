/*
 * Draws an editor gizmo of a launch arc by turning a desired height into a flight time, getting
 * the launch velocity from LaunchPhysics and stepping the motion into line segments capped by an
 * arrowhead. A zero horizontal velocity, which LaunchPhysics returns for nearly aligned points,
 * gets a straight vertical line instead.
 */
namespace ZALLEZO.CatchballBasket
{
    using UnityEngine;

    public static class TrajectoryGizmos
    {
        public static void DrawTrajectory(Vector2 start, Vector2 target, float height, Color color)
        {
            // Flight time is 4*sqrt(height/g); height 1 with g 9.81 gives about 1.28.
            float flightTime = height / (0.0625f * Mathf.Abs(Physics2D.gravity.y));
            flightTime = Mathf.Sqrt(flightTime);
            Vector2 velocity = LaunchPhysics.CalculateLaunchVelocity(start, target, flightTime);
            // Segment count is the truncated speed, so count*step falls short of flightTime by
            // under one step, and a speed below 1 draws no segments.
            float step = flightTime / velocity.magnitude;
            int segmentCount = (int) velocity.magnitude;
            Vector2 current = start;
            Vector2 previous = current;
            Gizmos.color = color;
            if (HasHorizontalVelocity(velocity)) {
                for (int i = 0; i < segmentCount; i++) {
                    current += velocity * step + 0.5f * Physics2D.gravity * step * step;
                    velocity += Physics2D.gravity * step;
                    Gizmos.DrawLine(previous, current);
                    // Keeping previous one point behind aims the arrowhead along the last segment.
                    if (i + 1 < segmentCount) {
                        previous = current;
                    }
                }
                DrawArrowHead(previous, current - previous);
            }
            else {
                Vector2 end = new Vector2(current.x, target.y);
                Gizmos.DrawLine(current, end);
                DrawArrowHead(end, new Vector2(0.01f, 0f));
            }
        }

        private static void DrawArrowHead(Vector2 position, Vector2 direction)
        {
            int[] angles = { -135, -45 };
            foreach (int angle in angles) {
                Vector2 wing = (Vector2)(Quaternion.LookRotation(direction) * Quaternion.Euler(angle, 0f, 0f) * Vector2.up);
                Gizmos.DrawRay(position + direction, wing * 0.5f);
            }
        }

        private static bool HasHorizontalVelocity(Vector2 velocity)
        {
            return !(velocity.x == 0f);
        }
    }
}
