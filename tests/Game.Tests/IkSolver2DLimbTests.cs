/*
 * Builds a two-bone chain and checks that the limb solver bends it for a target in reach and
 * leaves it straight for one out of reach.
 */
using Anima2D;
using UnityEngine;
using Xunit;

public class IkSolver2DLimbTests
{
    [Fact]
    public void BendsForATargetInReachAndStaysStraightPointingAtOneOutOfReach()
    {
        StandIn.Reset();
        Bone2D upper = new GameObject("Upper").AddComponent<Bone2D>();
        Bone2D lower = new GameObject("Lower").AddComponent<Bone2D>();
        lower.transform.SetParent(upper.transform);
        lower.transform.localPosition = new Vector3(1f, 0f, 0f);
        // The lower bone sits at (1,0), a child of the upper bone at the origin.
        upper.fsd = 1f;
        lower.fsd = 1f;
        IkSolver2DLimb limb = new GameObject("Limb").AddComponent<IkSolver2DLimb>();
        limb.rootBone = upper;
        limb.solverPoses.Add(new IkSolver2D.SolverPose { bone = upper });
        limb.solverPoses.Add(new IkSolver2D.SolverPose { bone = lower });

        // The target (1.5, 0.5) is about 1.58 from the root, so the solver has to turn both bones.
        limb.targetPosition = new Vector3(1.5f, 0.5f, 0f);
        StandIn.Frame();
        Assert.NotEqual(0f, ZAngle(limb.solverPoses[0]), 1);
        Assert.NotEqual(0f, ZAngle(limb.solverPoses[1]), 1);

        // The target (3, 1) is about 3.16 from the root, so the lower bone stays straight and the
        // upper one points along the target's direction.
        limb.targetPosition = new Vector3(3f, 1f, 0f);
        StandIn.Frame();
        Assert.Equal(0f, ZAngle(limb.solverPoses[1]), 3);
        Vector3 along = limb.solverPoses[0].solverRotation * new Vector3(1f, 0f, 0f);
        Assert.True(along == limb.targetPosition.normalized, along.ToString());
    }

    /// <summary>The pose's turn about z in degrees, in -180..180.</summary>
    private static float ZAngle(IkSolver2D.SolverPose pose)
    {
        float z = pose.solverRotation.eulerAngles.z;
        // Angles above 180 are folded down, so 350 becomes -10.
        return z > 180f ? z - 360f : z;
    }
}
