/*
 * A pooled basketball waits kinematic at half scale until Shot gives it a velocity and spin, then
 * tweens its sprite and trail up to full size over reachTime. When that tween completes,
 * TweenComplete switches it to its falling sorting order and layer. FixedUpdate watches for the
 * ball leaving the bottom or sides of the screen and calls onReset. onReset restores the resting
 * state and returns the ball to the container. When the last live ball is gone, onReset has
 * GameManager advance the level, restart the set, offer a continue or end the game. Awake has to
 * run before Shot, because it stores the full scale and trail width that the tweens grow back to.
 */
using System;
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public class BasketBall : MonoBehaviour, ITweenListener
    {
        public float reachTime;

        public bool fall;

        public Color shadow;

        private SpriteRenderer sprite;

        private Vector2 scale;

        private float width;

        private TrailRenderer tr;

        private float screenX;

        private GameObject skinExtra;

        /// <summary>
        /// Looked up with GetComponent on each access rather than cached.
        /// </summary>
        private Rigidbody2D body
        {
            get
            {
                return base.GetComponent<Rigidbody2D>();
            }
        }

        public Transform ballTransform
        {
            get
            {
                return base.transform;
            }
        }

        public Transform ballRect { get { return ballTransform; } }

        public void Shot(Vector2 vel)
        {
            // A currBallId of -1 picks a random unlocked skin for each shot, and stores it in
            // randomId so the spin check below can see the choice.
            if (GameManager.Instance2.user.currBallId == -1)
            {
                GameManager.Instance2.randomId = GameManager.Instance2.unlockBallId[this.RandomNewBallIndex()];
                this.ChangeSkin(GameManager.Instance2.randomId);
            }
            if (this.audioSource.clip != null)
            {
                AudioManager.Instance.PlayFxAudioClip(this.audioSource);
            }
            this.body.isKinematic = false;
            this.body.velocity = vel;
            // Ball 17 gets a 1.2 impulse torque, whether it was selected or drawn at random. Every
            // other ball gets 0.25.
            if (GameManager.Instance2.user.currBallId == 17 || (GameManager.Instance2.user.currBallId == -1 && GameManager.Instance2.randomId == 17))
            {
                this.body.AddTorque(1.2f, ForceMode2D.Impulse);
            }
            else
            {
                this.body.AddTorque(0.25f, ForceMode2D.Impulse);
            }
            // The scale grows from the half size set in Awake or onReset to the stored full x.
            // Callback id 0 routes completion to TweenComplete.
            SpiralTween.scale(this.gameSprite, this.scale.x, this.reachTime).setCallback(this, 0);
            SpiralTween.trailRenderWidth(this.tr, this.width, this.reachTime);
        }

        private void onReset()
        {
            if (this.audioSource.clip != null)
            {
                this.audioSource.Stop();
            }
            // Clears all three flags in one chained assignment.
            GameManager.Instance2.highball = (GameManager.Instance2.rimHit = (GameManager.Instance2.camFx = false));
            GameManager.Instance2.currBallCount--;
            if (this == GameManager.Instance2.trackingBall)
            {
                GameManager.Instance2.trackingBall = null;
            }
            this.fall = false;
            base.gameObject.SetActive(false);
            this.ballTransform.parent = GameManager.Instance2.ballContainerT;
            this.ballTransform.localPosition = Vector2.zero;
            // Shrinks back to half size, matching Awake, so the next Shot tween grows the ball
            // again.
            this.gameSprite.localScale = this.scale * 0.5f;
            this.tr.startWidth = this.width * 0.5f;
            this.body.isKinematic = true;
            this.sprite.sortingOrder = 0;
            this.tr.sortingOrder = 0;
            base.gameObject.layer = 9;
            // The outcome is decided only once the last live ball has been reset.
            if (GameManager.Instance2.currBallCount == 0)
            {
                int scoredGoals = 0;
                int goalCount = GameManager.Instance2.goal.Length;
                for (int i = 0; i < goalCount; i++)
                {
                    if (GameManager.Instance2.goal[i])
                    {
                        scoredGoals++;
                    }
                }
                GameManager.Instance2.ResetCount();
                // A miss means some goal flag is still false. For example, 2 of 3 goals true gives
                // scoredGoals 2 < 3.
                if (scoredGoals < goalCount)
                {
                    // At or above continueCount, the first miss offers a continue. If continuePlay
                    // is already set, it ends the game.
                    if (GameManager.Instance2.currScore >= GameManager.Instance2.gameSetting.continueCount)
                    {
                        if (GameManager.Instance2.continuePlay)
                        {
                            GameManager.Instance2.GameOver();
                        }
                        else
                        {
                            GameManager.Instance2.OnContinue();
                        }
                    }
                    else
                    {
                        // A miss at score 0 restarts the set with the spawner delay and setCount
                        // reset. Any score from 1 up to continueCount ends the game.
                        if (GameManager.Instance2.currScore < 1)
                        {
                            GameManager.Instance2.spawner.delay = GameManager.Instance2.gameSetting.setStepTime;
                            GameManager.Instance2.setCount = 0;
                            GameManager.Instance2.controller.prevGo = null;
                            GameManager.Instance2.SetLevel();
                        }
                        else
                        {
                            GameManager.Instance2.GameOver();
                        }
                    }
                }
                else
                {
                    // With every goal scored, play moves straight to the next level.
                    GameManager.Instance2.controller.prevGo = null;
                    GameManager.Instance2.SetLevel();
                }
            }
        }

        public void ChangeSkin(int ballId)
        {
            if (GameManager.Instance2.balls[ballId].fxClip != null)
            {
                this.audioSource.clip = GameManager.Instance2.balls[ballId].fxClip;
                this.audioSource.enabled = true;
            }
            else
            {
                this.audioSource.clip = null;
                this.audioSource.enabled = false;
            }
            // The extra child object is shown only for skin 20.
            this.skinExtra.SetActive(ballId == 20);
            this.sprite.sprite = GameManager.Instance2.balls[ballId].gameSprite;
        }

        public void OnShadow(bool _active)
        {
            // Active uses the shadow color. Otherwise the color is white when option[0] is set, or
            // the night goal color when it is not. The fade lasts 0.3 seconds.
            SpiralTween.materialColor(this.sprite.gameObject, this.sprite.sharedMaterial, _active ? this.shadow : (GameManager.Instance2.user.option[0] ? Color.white : GameManager.Instance2.gameSetting.dayColor.goalNight), 0.3f);
        }

        private AudioSource audioSource
        {
            get
            {
                return base.GetComponent<AudioSource>();
            }
        }

        private Transform gameSprite
        {
            get
            {
                // Child 0 holds the sprite. Awake also expects the trail at child 1 and the extra
                // skin object under the sprite.
                return base.transform.GetChild(0);
            }
        }

        public void TweenComplete(int id)
        {
            if (id == 0)
            {
                this.fall = true;
                this.sprite.sortingOrder = 3;
                this.tr.sortingOrder = 3;
                base.gameObject.layer = 8;
            }
        }

        private void FixedUpdate()
        {
            // The ball's world position is projected through the main camera. It resets if y drops
            // below 0 or its screen x leaves the range 0 to Screen.width.
            this.screenX = GameManager.Instance2.mainCam.WorldToScreenPoint(this.ballTransform.position).x;
            if (this.ballTransform.position.y < 0f || this.screenX > (float)Screen.width || this.screenX < 0f)
            {
                this.onReset();
            }
        }

        public void OnTweenCancelled(int id)
        {
        }

        public void TweenStart(int id)
        {
        }

        private void Awake()
        {
            this.tr = base.transform.GetChild(1).GetComponent<TrailRenderer>();
            this.sprite = this.gameSprite.GetComponent<SpriteRenderer>();
            this.skinExtra = this.gameSprite.GetChild(0).gameObject;
            this.body.isKinematic = true;
            this.sprite.sortingOrder = 0;
            base.gameObject.layer = 9;
            this.scale = this.gameSprite.localScale;
            this.gameSprite.localScale = this.scale * 0.5f;
            this.width = this.tr.startWidth;
            this.tr.startWidth = this.width * 0.5f;
        }

        private int RandomNewBallIndex()
        {
            // The integer Range excludes its upper bound, so the result is a valid index from 0 to
            // Count - 1.
            return UnityEngine.Random.Range(0, GameManager.Instance2.unlockBallId.Count);
        }
    }
}
