/*
 * Runs the continue countdown: while on is true, Update accumulates time, drains the time bar from
 * full to empty over continueTime seconds and calls GameManager's GameOver when it expires. After
 * half a second it fades in the no-thanks button, whose image becomes a raycast target only when
 * the tween reports completion to TweenComplete with id 0. Start leaves the component disabled, so
 * Update does nothing until it is enabled elsewhere. Off clears the countdown state and disables
 * the component again, while Reset and its aliases only refill the bar.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZALLEZO.CatchballBasket
{
    public class ContinueTimer : FindComponent, ITweenListener
    {
        public AnimationCurve anim;
        public FindComponent.CanvasGroupToggle root;
        public float continueTime;
        /// <summary>
        /// "No thanks" button
        /// </summary>
        private FindComponent.ImageRaycastFader noThanksButton;
        /// <summary>
        /// Time bar image
        /// </summary>
        private Image timeBar;
        /// <summary>
        /// Timer
        /// </summary>
        private float elapsedTimeInSeconds;
        public bool on;
        /// <summary>
        /// Whether the "no thanks" button has been faded in
        /// </summary>
        private bool noThanksShown;
        public void TweenComplete(int id)
        {
            if (id == 0)
            {
                noThanksButton.RaycastImage.raycastTarget = true;
            }
        }


        public void TweenStart(int id)
        {
        }



        public void Reset()
        {
            timeBar.fillAmount = 1f;
        }

        public void Prepare() { Reset(); }
        public void StartCountdown() { Reset(); }
        public void TickBall() { Reset(); }
        public void TickContinue() { Reset(); }

        private void Start()
        {
            root = new FindComponent.CanvasGroupToggle(transform, false, false);
            timeBar = FindComponentByName<Image>(transform, "Image_Continue/Bar_Time");
            noThanksButton = new FindComponent.ImageRaycastFader(transform, "Button_NoThanks", false);
            timeBar.fillAmount = 1f;
            enabled = false;
        }

        private void Update()
        {
            if (on)
            {
                elapsedTimeInSeconds += Time.deltaTime;
                // Clamping keeps the fill within 0..1; for example, a continueTime of 5 with 2.5
                // seconds elapsed gives a fill of 0.5.
                timeBar.fillAmount = 1f - Mathf.Clamp01(elapsedTimeInSeconds / continueTime);
                // Expiry is checked first, so the later branches run only while time remains, and
                // the 4.8 second branch is reached only after the button has been shown.
                if (elapsedTimeInSeconds >= continueTime)
                {
                    elapsedTimeInSeconds = 0f;
                    GameManager.Instance2.GameOver();
                    on = false;
                }
                else if (elapsedTimeInSeconds >= 0.5f && !noThanksShown) { noThanksShown = true; FadeInNoThanks(); }
                else if (elapsedTimeInSeconds >= 4.8f) { root.GroupCanvas.blocksRaycasts = false; }
            }
        }


        public void Off()
        {
            // Passes false for the no-thanks button and clears noThanksShown, so the next
            // countdown fades the button in again.
            noThanksButton.ImageRaycastStep42(false);
            noThanksShown = false;
            on = false;
            elapsedTimeInSeconds = 0f;
            enabled = false;
        }

        public void Hide() { Off(); }
        public void StopCountdown() { Off(); }

        private void FadeInNoThanks()
        {
            SpiralTween.canvasRAlpha(noThanksButton.RaycastRenderer, 1.2f, 0.25f).setEase(EaseType.EaseInOutSine).OnComplete(this, 0);
        }
    }
}
