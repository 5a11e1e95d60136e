/*
 * Checks that Follow puts its object at the target's position plus the offset after one frame:
 * (2,3,0) + (0,1,-10) gives (2,4,-10).
 */
using UnityEngine;
using Xunit;

public class FollowTests
{
    [Fact]
    public void FollowerSitsAtTargetPlusOffsetAfterAFrame()
    {
        StandIn.Reset();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(2f, 3f, 0f);
        var follow = new GameObject("Camera").AddComponent<Follow>();
        follow.target = target.transform;
        follow.offset = new Vector3(0f, 1f, -10f);

        StandIn.Frame();

        // Vector3's == compares within a small tolerance, so float rounding does not fail the
        // test.
        Assert.True(follow.transform.position == new Vector3(2f, 4f, -10f), follow.transform.position.ToString());
    }
}
