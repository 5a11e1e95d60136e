/*
 * Flies a coin sprite across the UI canvas from a world object's on-screen position to a coin
 * counter over 0.6 seconds, spinning it and bowing its path sideways, then credits the coin
 * amount. Init builds the fader that On and Update use. On sets up the flight, and Update advances
 * it each frame until it lands, hides the sprite, adds coins and disables the component.
 */
namespace ZALLEZO.CatchballBasket
{
    using UnityEngine;

    public class FxCoinTrail : FindComponent
    {
        public int coin;

        private FindComponent.CanvasRendererFader fader;

        public AnimationCurve anim;

        public AnimationCurve anim2;

        private bool isMoving;

        private float progress;

        private int offsetIndex;

        private float sideOffset;

        private float elapsed;

        private Vector2 startPos;

        private Vector2 targetPos;

        private Vector2 travel;

        /// <summary>
        /// One of these is picked at random for each flight. The bend peaks at three quarters of it
        /// mid-flight, so -100 pushes the coin 75 units left at progress 0.5.
        /// </summary>
        private static readonly float[] sideOffsets = new float[3]
        {
            -100f,
            -125f,
            -150f
        };

        private Vector3 spinStep = new Vector3(0f, 0f, -7.5f);

        public void On()
        {
            base.enabled = true;
            targetPos = GameManager.Instance2.coinDummyRectT.anchoredPosition;
            offsetIndex = Random.Range(0, 3);
            sideOffset = sideOffsets[offsetIndex];
            Vector2 viewportPos = GameManager.Instance2.mainCam.WorldToViewportPoint(GameManager.Instance2.coinT01.position);
            // Viewport coordinates from 0 to 1 are scaled by the canvas size and shifted by half
            // of it, giving a position relative to the canvas centre. For example, viewport x 0.75
            // on an 800-wide canvas gives 600 - 400 = 200.
            startPos = new Vector2(viewportPos.x * GameManager.Instance2.canvasRectT.sizeDelta.x - GameManager.Instance2.canvasRectT.sizeDelta.x * 0.5f, viewportPos.y * GameManager.Instance2.canvasRectT.sizeDelta.y - GameManager.Instance2.canvasRectT.sizeDelta.y * 0.5f);
            fader.FaderRect.anchoredPosition3D = startPos;
            fader.FaderRect.rotation = Quaternion.identity;
            travel = targetPos - startPos;
            fader.RendererFaderStep05(true);
            isMoving = true;
        }

        public void Init()
        {
            // On and Update dereference fader, so Init or one of the OutSell calls must run before
            // On.
            fader = new FindComponent.CanvasRendererFader(base.transform, false);
        }

        public void OutSell() { Init(); }
        public void OutSellB() { Init(); }
        public void OutSellC() { Init(); }
        public void OutSellD() { Init(); }
        public void OutSellE() { Init(); }
        public void OutSellF() { Init(); }

        private void Reset()
        {
            isMoving = false;
            elapsed = 0f;
        }

        private void Update()
        {
            if (isMoving)
            {
                elapsed += Time.deltaTime;
                // Clamping stops the flight at exactly progress 1 on the last frame, where the
                // bend term falls back to zero.
                progress = Mathf.Clamp01(elapsed / 0.6f);
                fader.FaderRect.Rotate(spinStep);
                float bend = 3f * sideOffset * (progress - progress * progress);
                fader.FaderRect.anchoredPosition3D = startPos + travel * anim.Evaluate(progress) + bend * Vector2.right;
                if (progress >= 1f)
                {
                    // Clearing elapsed lets the next On start a fresh 0.6 second flight.
                    Reset();
                    fader.RendererFaderStep05(false);
                    GameManager.Instance2.AddCoin(coin);
                    base.enabled = false;
                }
            }
        }
    }
}
