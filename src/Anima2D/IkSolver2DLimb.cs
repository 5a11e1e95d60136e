/*
 * Solves a two-bone limb in 2D. The law of cosines, applied to the root-to-target distance and
 * each bone's fsd used as a length, gives the bend angles. The upper bone is then aimed at the
 * target in its parent's space and offset by its bend angle, and the result goes into both solver
 * poses' rotations.
 */
using UnityEngine;
using System;

namespace Anima2D
{
	[Serializable]
	public class IkSolver2DLimb : IkSolver2D {
		public bool flip;

		protected override void SolveLimbTwoPosesZeroAngles()
		{
			// Anything but exactly two poses leaves the rotations unchanged.
			if(!rootBone || solverPoses.Count != 2)
			{
				return;
			}

			IkSolver2D.SolverPose poseUpper = solverPoses[0];
			IkSolver2D.SolverPose poseLower = solverPoses[1];

			Vector3 localTargetPosition = (targetPosition-rootBone.transform.position);
			localTargetPosition.z = 0f;

			float d = localTargetPosition.magnitude;

			float angleUpper = 0f;
			float angleLower = 0f;

			float sqrMagnitude = localTargetPosition.sqrMagnitude;
			float sqrBoneUpper = poseUpper.bone.fsd*poseUpper.bone.fsd;
			float sqrBoneLower = poseLower.bone.fsd*poseLower.bone.fsd;

			float acosTriangleUpper = (sqrMagnitude+sqrBoneUpper-sqrBoneLower) / (2f*poseUpper.bone.fsd*d);
			float acosTriangleLower = (sqrMagnitude-sqrBoneUpper-sqrBoneLower) / (2f*poseUpper.bone.fsd*poseLower.bone.fsd);

			// Out of reach, both angles stay 0 and the limb points straight at the target; with
			// fsd 1 and 1 and d 3, the lower cosine is (9-1-1)/2 = 3.5.
			if(acosTriangleUpper >= -1f && acosTriangleUpper <= 1 &&
				acosTriangleLower >= -1f && acosTriangleLower <= 1)
			{
				angleUpper = Mathf.Acos(acosTriangleUpper)*Mathf.Rad2Deg;
				angleLower = Mathf.Acos(acosTriangleLower)*Mathf.Rad2Deg;
			}

			// Setting flip mirrors both offsets, so the limb bends the other way.
			float faceFactor = flip?-1f:1f;

			Vector3 tmp = Vector3.ProjectOnPlane(targetPosition - rootBone.transform.position, rootBone.transform.forward);

			if(rootBone.transform.parent)
			{
				tmp = rootBone.transform.parent.InverseTransformDirection(tmp);
			}

			float angle = Mathf.Atan2(tmp.y, tmp.x)*Mathf.Rad2Deg;

			// The upper bone aims at the target minus its bend; the lower rotation is relative to
			// it.
			poseUpper.solverRotation =  Quaternion.Euler(0, 0, angle-faceFactor*angleUpper);
			poseLower.solverRotation =  Quaternion.Euler(0, 0, faceFactor*angleLower);
		}
	}
}
