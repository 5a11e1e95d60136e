/*
 * A pooled bonus ball. It waits kinematic and half-sized under GameManager's ball container until
 * Shoot gives it velocity and spin, then tweens its body scale and trail width back to full size
 * over reachTime. Each physics step checks whether it has left the screen. When it leaves, it
 * lowers GameManager's bonus count, and the ball that brings the count to zero schedules
 * EndBonusGame, which returns it to the pool and asks GameManager for the bonus result. The Star
 * kind also registers as GameManager's tracked coin and blinks its star sprite while in flight.
 */
using System;
using ZALLEZO.CatchballBasket;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ZALLEZO.CatchballBasket
{
    public class BonusCoin : MonoBehaviour, ITweenListener
    {
        public enum BonusCoinKind
        {
            Coin,
            Star
        }

        /// <summary>
        /// Only the method name of this delegate is used, by the Invoke wrapper below.
        /// </summary>
        public delegate void BonusCoinCallback();

        /// <summary>
        /// Read in Awake to decide whether the star sprite and particle renderer are looked up, so
        /// it must be set before Awake runs.
        /// </summary>
        public BonusCoinKind select;
        public float reachTime;
        public bool fall;
        /// <summary>
        /// Full-size body scale captured in Awake. The body is shown at half of it until Shoot
        /// tweens it back.
        /// </summary>
        private Vector2 bonusScale;
        private SpriteRenderer bonusSprite;

        private TrailRenderer bonusTrail;

        private float screenX;
        private ParticleSystemRenderer star_animation;
        /// <summary>
        /// Full trail start width. It is halved while pooled, like the body scale.
        /// </summary>
        private float startWidth;
        private SpriteRenderer star_sprite;

        public Transform cachedTransform
        {
            get { return transform; }
        }

        public Transform coinRect { get { return cachedTransform; } }

        /// <summary>
        /// Expects child 0 to be the body sprite and child 1 to be the trail.
        /// </summary>
        private Transform bodyTransform
        {
            get { return transform.GetChild(0); }
        }

        /// <summary>
        /// Looked up with GetComponent on every access rather than cached.
        /// </summary>
        private Rigidbody2D rigidBody
        {
            get { return GetComponent<Rigidbody2D>(); }
        }

        private void Awake()
        {
            // Load component
            bonusTrail = base.transform.GetChild(1).GetComponent<TrailRenderer>();
            bonusSprite = bodyTransform.GetComponent<SpriteRenderer>();

            switch (select)
            {
                case BonusCoinKind.Star:
                    star_sprite = bodyTransform.GetChild(0).GetComponent<SpriteRenderer>();
                    star_animation = base.transform.Find("Fx_Star")
                        .GetComponent<ParticleSystemRenderer>();
                    // The chained assignment gives the star particles and the star sprite the same
                    // order, 0.
                    star_animation.sortingOrder = star_sprite.sortingOrder = 0;
                    break;
            }

            // Kinematic so the pooled ball ignores physics until Shoot.
            rigidBody.isKinematic = true;
            bonusSprite.sortingOrder = 0;
            gameObject.layer = 9;

            // Set bonus scale
            bonusScale = bodyTransform.localScale;
            // Example: a body scale of (1,1) is stored, the ball is shown at (0.5,0.5), and
            // Shoot's tween brings x back to 1.
            bodyTransform.localScale = bonusScale * 0.5f;

            startWidth = bonusTrail.startWidth;
            bonusTrail.startWidth = startWidth * 0.5f;
        }

        /// <summary>
        /// Passes the delegate's method name to MonoBehaviour.Invoke, so the call only works for
        /// methods of this component. Callers write new BonusCoinCallback(...) explicitly to pick
        /// this overload over the string one.
        /// </summary>
        public void Invoke(BonusCoinCallback func, float time)
        {
            Invoke(func.Method.Name, time);
        }

        public void Shoot(Vector2 dir)
        {
            rigidBody.isKinematic = false;
            rigidBody.velocity = dir;
            switch (select)
            {
                case BonusCoinKind.Star:
                    // Lets GameManager follow this star while it flies. OnOutOfScreen clears it.
                    GameManager.Instance2.trackingCoin = this;
                    // Starts the blink loop with HideStar and ShowStar, which keeps rescheduling
                    // itself until a CancelInvoke.
                    HideStar();
                    rigidBody.AddTorque(0.07f, ForceMode2D.Impulse);
                    break;
                default:
                    rigidBody.AddTorque(0.25f, ForceMode2D.Impulse);
                    break;
            }

            // Passes this component with id 0, the id every tween handler below checks before
            // acting.
            SpiralTween.scale(bodyTransform, bonusScale.x, reachTime).Set(this, 0);
            SpiralTween.trailRenderWidth(bonusTrail, startWidth, reachTime);
        }

        /// <summary>
        /// Converts the world position to screen pixels each physics step. The ball counts as gone
        /// once it is below world y 0 or past the left or right screen edge. The top edge is not
        /// checked.
        /// </summary>
        private void FixedUpdate()
        {
            screenX = GameManager.Instance2.mainCam.WorldToScreenPoint(
                cachedTransform.position).x;
            if (cachedTransform.position.y < 0 || screenX > Screen.width || screenX < 0)
                OnOutOfScreen();
        }

        private void OnOutOfScreen()
        {
            if (select == BonusCoinKind.Star)
            {
                GameManager.Instance2.trackingCoin = null;
                // A star that leaves the screen is not pooled here. Only its sprite's tweens are
                // cancelled, and it is pooled by EndBonusGame if it is the last ball out.
                SpiralTween.cancel(star_sprite.gameObject, false);
            }
            else
            {
                ReturnToPool();
            }

            GameManager.Instance2.rimHit = GameManager.Instance2.camFx = false;
            // Example: with three balls shot and a count of 3, the third ball out drops the count
            // to 0. The clamp keeps the count within 0 to 100.
            GameManager.Instance2.currBonusCoinCount =
                Mathf.Clamp(GameManager.Instance2.currBonusCoinCount - 1, 0, 100);

            if (GameManager.Instance2.currBonusCoinCount == 0)
                Invoke(new BonusCoinCallback(EndBonusGame), 0.9f);

            // Disabling stops FixedUpdate, so this handler runs once per flight.
            enabled = false;
        }

        /// <summary>
        /// Restores the state Awake set up, so the next Shoot starts again from half size, a
        /// kinematic body, sorting order 0 and layer 9.
        /// </summary>
        private void ReturnToPool()
        {
            fall = false;
            gameObject.SetActive(false);
            cachedTransform.parent = GameManager.Instance2.ballContainerT;
            cachedTransform.localPosition = Vector2.zero;
            bodyTransform.localScale = bonusScale * 0.5f;
            bonusTrail.startWidth = startWidth * 0.5f;
            // Removes old trail points so the next shot does not draw a streak from the previous
            // position.
            bonusTrail.Clear();
            rigidBody.isKinematic = true;
            bonusSprite.sortingOrder = 0;
            if (select == BonusCoinKind.Star)
            {
                star_sprite.gameObject.SetActive(true);
                star_animation.sortingOrder = star_sprite.sortingOrder = 0;
            }

            bonusTrail.sortingOrder = 0;
            gameObject.layer = 9;
        }

        private void EndBonusGame()
        {
            // Stops the star blink and any other pending Invoke before pooling.
            CancelInvoke();
            ReturnToPool();
            GameManager.Instance2.BonusGameResult();
        }

        /// <summary>
        /// HideStar and ShowStar schedule each other every 0.1 seconds, which makes the star sprite
        /// blink.
        /// </summary>
        private void HideStar()
        {
            star_sprite.gameObject.SetActive(false);
            Invoke(new BonusCoinCallback(ShowStar), 0.1f);
        }

        private void ShowStar()
        {
            star_sprite.gameObject.SetActive(true);
            Invoke(new BonusCoinCallback(HideStar), 0.1f);
        }

        public void TweenStart(int id)
        {
        }

        /// <summary>
        /// Runs once the scale tween with id 0 finishes. The ball is now at full size and switches
        /// to sorting order 3 and layer 8.
        /// </summary>
        public void TweenComplete(int id)
        {
            if (id == 0)
            {
                fall = true;
                bonusSprite.sortingOrder = 3;
                if (select == BonusCoinKind.Star)
                {
                    star_animation.sortingOrder = star_sprite.sortingOrder = 3;
                }

                bonusTrail.sortingOrder = 3;
                gameObject.layer = 8;
            }
        }

        /// <summary>
        /// This handler and the ones after it follow the same pattern for id 0, each with its own
        /// values for the fall flag, the body, star and trail sorting orders, and the layer. The
        /// star sprite and its particles always share one order.
        /// </summary>
        public void OnTweenFallStarted(int id)
        {
            if (id == 0)
            {
                fall = true;
                bonusSprite.sortingOrder = 0;
                if (select == BonusCoinKind.Star)
                {
                    star_animation.sortingOrder = star_sprite.sortingOrder = 6;
                }

                bonusTrail.sortingOrder = 2;
                gameObject.layer = 4;
            }
        }

        public void OnTweenFinishedA(int id)
        {
            if (id == 0)
            {
                fall = false;
                bonusSprite.sortingOrder = 7;
                if (select == BonusCoinKind.Star)
                {
                    star_animation.sortingOrder = star_sprite.sortingOrder = 4;
                }

                bonusTrail.sortingOrder = 8;
                gameObject.layer = 2;
            }
        }

        public void OnTweenFinishedB(int id)
        {
            if (id == 0)
            {
                fall = true;
                bonusSprite.sortingOrder = 4;
                if (select == BonusCoinKind.Star)
                {
                    star_animation.sortingOrder = star_sprite.sortingOrder = 0;
                }

                bonusTrail.sortingOrder = 0;
                gameObject.layer = 2;
            }
        }

        public void OnTweenCoinEnd(int id)
        {
            if (id == 0)
            {
                fall = false;
                bonusSprite.sortingOrder = 8;
                if (select == BonusCoinKind.Star)
                {
                    star_animation.sortingOrder = star_sprite.sortingOrder = 1;
                }

                bonusTrail.sortingOrder = 2;
                gameObject.layer = 5;
            }
        }

        public void OnTweenCoinStart(int id)
        {
            if (id == 0)
            {
                fall = true;
                bonusSprite.sortingOrder = 7;
                if (select == BonusCoinKind.Star)
                {
                    star_animation.sortingOrder = star_sprite.sortingOrder = 5;
                }

                bonusTrail.sortingOrder = 3;
                gameObject.layer = 3;
            }
        }

        public void OnTweenStarEnd(int id)
        {
            if (id == 0)
            {
                fall = true;
                bonusSprite.sortingOrder = 8;
                if (select == BonusCoinKind.Star)
                {
                    star_animation.sortingOrder = star_sprite.sortingOrder = 1;
                }

                bonusTrail.sortingOrder = 3;
                gameObject.layer = 0;
            }
        }

        public void OnTweenStarStart(int id)
        {
            if (id == 0)
            {
                fall = true;
                bonusSprite.sortingOrder = 2;
                if (select == BonusCoinKind.Star)
                {
                    star_animation.sortingOrder = star_sprite.sortingOrder = 1;
                }

                bonusTrail.sortingOrder = 2;
                gameObject.layer = 1;
            }
        }

        /// <summary>
        /// These handlers are empty and ignore their id.
        /// </summary>
        public void OnTweenNoopA(int id)
        {
        }

        public void OnTweenNoopB(int id)
        {
        }

        public void OnTweenNoopC(int id)
        {
        }

        public void OnTweenNoopD(int id)
        {
        }

        public void OnTweenNoopF(int id)
        {
        }

        public void OnTweenNoopH(int id)
        {
        }
    }
}
