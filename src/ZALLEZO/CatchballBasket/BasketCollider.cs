/*
 * Reacts to 2D physics contacts on the basket by choosing sounds, a camera shake and a hit effect
 * through the GameManager.Instance2 and AudioManager.Instance singletons, and it also offers angle
 * helpers. OnCollisionEnter2D first sorts a contact by impact speed, then by the other object's
 * tag, and on every contact it sets the shared rimHit flag. FxAnchor and all the Get...Transform
 * accessors return this component's own transform. The static angle helpers share one Atan2 step
 * and differ only in the factor they multiply the radian result by.
 */
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public class BasketCollider : MonoBehaviour
    {
        /// <summary>
        /// Tags checked with CompareTag: index 0 is the ball, 1 the coin and 2 the star. The
        /// handler refers to them only by index, so reordering this array changes which object
        /// triggers which sound.
        /// </summary>
        static readonly string[] tags = { "BasketBall", "BonusCoin", "BonusStar" };

        /// <summary>
        /// Point where hit effects spawn; it is this object's own transform, so effects appear at
        /// the basket's pivot.
        /// </summary>
        public Transform FxAnchor
        {
            get
            {
                return transform;
            }
        }

        void OnCollisionEnter2D(Collision2D col)
        {
            // Comparing squared speed avoids a square root: a threshold of 700 means contacts
            // faster than about 26.5 units per second count as hard hits. A hard hit never reaches
            // the softer tag-based sounds below.
            if (col.relativeVelocity.sqrMagnitude > 700f)
            {
                // While camFx is set, a hard hit produces no shake, sound or effect, though rimHit
                // is still set below.
                if (!GameManager.Instance2.camFx)
                {
                    if (col.gameObject.CompareTag(tags[0]))
                    {
                        // Only a hard ball hit shakes the camera. A coin gets sound 4 and a star
                        // gets no sound, yet both still get the hit effect.
                        GameManager.Instance2.CameraShake();
                        AudioManager.Instance.PlayOneShot(3);
                    }
                    else if (col.gameObject.CompareTag(tags[1]))
                    {
                        AudioManager.Instance.PlayOneShot(4);
                    }
                    // Runs for any hard contact, including untagged objects, with the anchor
                    // position narrowed to 2D.
                    GameManager.Instance2.controller.FxHit((Vector2)FxAnchor.position);
                }
            }
            else if (col.gameObject.CompareTag(tags[0]))
            {
                // A currBallId of -1 means no ball is chosen, so the clip of the ball at randomId
                // plays instead. Both ids index GameManager's balls array.
                if (GameManager.Instance2.user.currBallId == -1)
                {
                    AudioManager.Instance.PlayClip(GameManager.Instance2.balls[GameManager.Instance2.randomId].audioClip);
                }
                else
                    AudioManager.Instance.PlayClip(GameManager.Instance2.balls[GameManager.Instance2.user.currBallId].audioClip);
            }
            else if (col.gameObject.CompareTag(tags[1]) || col.gameObject.CompareTag(tags[2]))
            {
                // Soft coin and star contacts share one clip, entry 4 of audioclips.
                AudioManager.Instance.PlayClip(AudioManager.Instance.audioclips[4]);
            }

            // Set on every contact, whatever its speed or tag. The check only skips rewriting a
            // flag that is already true.
            if (GameManager.Instance2.rimHit == false)
            {
                GameManager.Instance2.rimHit = true;
            }
        }

        /// <summary>
        /// Returns the direction from 'from' to 'to' in degrees, from -180 to 180, using x and y
        /// only. For example, (0,0) to (1,1) gives 45. Equal points give Atan2(0,0), which is 0.
        /// </summary>
        public static float GetAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Like every Get...Transform accessor here, returns this component's transform, so callers
        /// asking for different basket parts all receive the same object.
        /// </summary>
        public Transform GetLeftRimTransform()
        {
            return transform;
        }

        public Transform GetRightRimTransform()
        {
            return transform;
        }

        public Transform GetBackboardTransform()
        {
            return transform;
        }

        public Transform GetNetTransform()
        {
            return transform;
        }

        public Transform GetBallTransform()
        {
            return transform;
        }

        public Transform GetCoinTransform()
        {
            return transform;
        }

        public Transform GetStarTransform()
        {
            return transform;
        }

        public Transform GetHoopTransform()
        {
            return transform;
        }

        public Transform GetBounceTransform()
        {
            return transform;
        }

        public Transform GetSpinTransform()
        {
            return transform;
        }

        public Transform GetDunkTransform()
        {
            return transform;
        }

        public Transform GetRootTransform()
        {
            return transform;
        }

        public Transform GetCeilingTransform()
        {
            return transform;
        }

        public Transform GetSideTransform()
        {
            return transform;
        }

        public Transform GetCenterTransform()
        {
            return transform;
        }

        public Transform GetTopTransform()
        {
            return transform;
        }

        public Transform GetBottomTransform()
        {
            return transform;
        }

        public Transform GetEdgeTransform()
        {
            return transform;
        }

        public Transform GetRingTransform()
        {
            return transform;
        }

        /// <summary>
        /// Each Calculate...Angle helper takes the radian angle Atan2 gives for the from-to
        /// direction, from -pi to pi, and multiplies it by its own fixed factor instead of Rad2Deg.
        /// Only that factor differs between them.
        /// </summary>
        public static float CalculateFineAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 816f;
        }

        public static float CalculateCoarseAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1274f;
        }

        public static float CalculateMidAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1573f;
        }

        public static float CalculateSlowAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            // For a direction straight up, pi/2 times 79 gives about 124.1.
            return ang * 79f;
        }

        public static float CalculateRawAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1169f;
        }

        public static float CalculateShallowAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1321f;
        }

        public static float CalculateSteepAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1963f;
        }

        public static float CalculateWideAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1401f;
        }

        public static float CalculateNarrowAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 254f;
        }

        public static float CalculateOffsetAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 717f;
        }

        public static float CalculateTightAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1722f;
        }

        public static float CalculateBroadAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1053f;
        }

        public static float CalculateMinorAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 41f;
        }

        public static float CalculateMajorAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            // With the smallest factor of these helpers, the result stays within about -78.5 to
            // 78.5.
            return ang * 25f;
        }

        public static float CalculateBaseAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 929f;
        }

        public static float CalculateTopAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1986f;
        }

        public static float CalculateEdgeAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1494f;
        }

        public static float CalculateInnerAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 241f;
        }

        public static float CalculateOuterAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1915f;
        }

        public static float CalculateArcAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            return ang * 1700f;
        }

        public static float CalculateSpanAngle(Vector3 from, Vector3 to)
        {
            Vector3 v = to - from;
            float ang = Mathf.Atan2(v.y, v.x);
            // Straight up gives about 3019.1 here. Results grow linearly with the angle, so
            // downward directions give negative values.
            return ang * 1922f;
        }
    }
}
