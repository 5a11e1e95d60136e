// Stand-in for the bone-rig plug-in's solver base (Anima2D), with only what the project's limb
// solver uses, under the names it calls: a bone with its length, and a solver that keeps one pose
// per bone from the root, a target position, and solves once a frame. The poses' rotations are
// the solver's answer; applying them to the bones is left out.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Anima2D
{
    public class Bone2D : MonoBehaviour
    {
        /// <summary>The bone's length.</summary>
        public float fsd;
    }

    public abstract class IkSolver2D : MonoBehaviour
    {
        [Serializable]
        public class SolverPose
        {
            public Bone2D bone;
            public Quaternion solverRotation = Quaternion.identity;
        }

        public Bone2D rootBone;
        public List<SolverPose> solverPoses = new List<SolverPose>();
        public Vector3 targetPosition;

        protected abstract void SolveLimbTwoPosesZeroAngles();

        private void LateUpdate()
        {
            SolveLimbTwoPosesZeroAngles();
        }
    }
}
