/*
 * Checks launch physics against itself. A Rigidbody2D given the velocity CalculateLaunchVelocity
 * returns must land on the target after the flight time. The gizmo trajectory must follow the same
 * parabola, start + v·t + ½·g·t², segment by segment.
 */
using UnityEngine;
using Xunit;
using ZALLEZO.CatchballBasket;

public class LaunchPhysicsTests
{
    [Fact]
    public void ABodyLaunchedWithTheVelocityReachesTheTargetAfterTheTime()
    {
        StandIn.Reset();
        // A small fixed step keeps the simulated flight close to the exact parabola, so the
        // landing point falls within 0.05 of the target.
        Time.fixedDeltaTime = 0.0025f;
        var start = new Vector2(-1f, 0.5f);
        var target = new Vector2(2f, 2.5f);
        Rigidbody2D body = new GameObject("Ball").AddComponent<Rigidbody2D>();
        body.transform.position = start;
        body.velocity = LaunchPhysics.CalculateLaunchVelocity(start, target, 1f);

        StandIn.Step(1f);

        Assert.True(Vector2.Distance(body.transform.position, target) < 0.05f, body.transform.position.ToString());
    }

    [Fact]
    public void TheTrajectoryIsDrawnFromTheStartAlongThatPath()
    {
        StandIn.Reset();
        Gizmos.Lines.Clear();
        var start = new Vector2(-1f, 0.5f);
        var target = new Vector2(2f, 2.5f);

        TrajectoryGizmos.DrawTrajectory(start, target, 1f, Color.white);

        // The flight time DrawTrajectory gives a height of 1.
        float time = Mathf.Sqrt(1f / (0.0625f * 9.81f));
        Vector2 velocity = LaunchPhysics.CalculateLaunchVelocity(start, target, time);
        // There is one segment per whole unit of launch speed, and each covers time / speed
        // seconds, so together they span the whole flight. The drawn line count must equal the
        // segments plus two.
        int segments = (int)velocity.magnitude;
        float step = time / velocity.magnitude;
        Assert.Equal(segments + 2, Gizmos.Lines.Count);
        for (int i = 0; i < segments; i++)
        {
            float t0 = i * step, t1 = (i + 1) * step;
            Assert.True(Vector2.Distance(Gizmos.Lines[i].from, start + velocity * t0 + 0.5f * Physics2D.gravity * t0 * t0) < 1e-3f);
            Assert.True(Vector2.Distance(Gizmos.Lines[i].to, start + velocity * t1 + 0.5f * Physics2D.gravity * t1 * t1) < 1e-3f);
        }
    }
}
