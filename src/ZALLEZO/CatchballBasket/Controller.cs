/*
 * Moves a basket sideways toward a point picked by touch and drives the effects and menu actions
 * tied to that input. The input overrides turn a screen point into a world point through the main
 * camera, clamp its y into `bound` (or take the transform's current y while `tracking` is set),
 * and store it in `targetPos`. Some of them instead call into GameManager, depending on its
 * current state. `accel` is shared: `ControlSpeedEnabled` and the Apply*Speed methods write it,
 * and `LateUpdate` reads it to ease x toward the target during Play and BonusGame. `Init` must run
 * as a coroutine before play so that `startPosition` and `canvasSize` are set, and the reset
 * methods later return to `startPosition`.
 */
using UnityEngine;
using System.Collections;

namespace ZALLEZO.CatchballBasket
{
    using GameState = FindComponent.GameState;

    public class Controller : SwipeReciever
    {
        /// <summary>
        /// Every transform accessor here, including `ball`, `GetBallTransform` and the *Transform
        /// methods further down, resolves to this component's own transform. Moving any of them
        /// moves the same basket object.
        /// </summary>
        public Transform BasketTransform { get { return base.transform; } }
        public Transform ball { get { return BasketTransform; } }
        public Transform GetBallTransform() { return BasketTransform; }

        /// <summary>
        /// Follows the basket's x each frame in `LateUpdate` and keeps its own y. Every reset moves
        /// it to the world origin.
        /// </summary>
        public Transform stand;
        /// <summary>
        /// The reset methods give this a fixed local position; the offset depends on which reset
        /// runs.
        /// </summary>
        public Transform netRoot;

        /// <summary>
        /// Scratch value that `LateUpdate` builds the new basket position in before assigning it.
        /// </summary>
        public Vector2 currPos;
        /// <summary>
        /// The input handlers write this point. `LateUpdate` reads only its x, so a clamped y here
        /// does not by itself move the basket vertically.
        /// </summary>
        public Vector2 targetPos;

        /// <summary>
        /// Used as a per-second Lerp rate: `accel * Time.deltaTime` is the fraction of the
        /// remaining gap closed each frame. Mathf.Lerp clamps that fraction to 1, so any product of
        /// 1 or more puts the basket onto the target x in a single frame.
        /// </summary>
        float accel;

        /// <summary>
        /// x is the lower limit and y is the upper limit for a target's world y. For example, a
        /// touch at world y 5 becomes 2.7, and one at -1 becomes 1.3.
        /// </summary>
        private static readonly Vector2 bound = new Vector2(1.3f, 2.7f);

        /// <summary>
        /// Filled by `Init` from the canvas rect. Until then it is zero, so the nav marker's x
        /// would stay at 0.
        /// </summary>
        private Vector2 canvasSize;
        /// <summary>
        /// Persists between frames and changes only while a swipe is active, so the marker holds
        /// its last spot when the finger lifts.
        /// </summary>
        private Vector2 navPos;

        /// <summary>
        /// Last touch x divided by the screen width: 0 at the left edge and 1 at the right for
        /// touches on screen.
        /// </summary>
        private float touchFraction;

        private Vector2 startPosition;

        /// <summary>
        /// Rigidbody at the end of the net that the AddForceNet/PushNet* methods push downward.
        /// </summary>
        public Rigidbody2D netEnd;

        public GameObject fxRing;
        public Transform fxHit;

        private bool navShown;

        /// <summary>
        /// Every reset method clears this; nothing else in this class writes it.
        /// </summary>
        public GameObject prevGo;

        /// <summary>
        /// The body is an iterator, so none of it runs until the enumerator is stepped, for example
        /// through StartCoroutine. Calling `Init()` and discarding the result changes nothing. It
        /// needs GameManager.Instance2 and its `canvasRectT` to exist when it runs.
        /// </summary>
        public IEnumerator Init()
        {
            // startPosition keeps the starting position so that the reset methods can put the basket
            // back there.
            startPosition = targetPos = transform.position;
            // Starts at half speed. For example, with controlSpeed 8, accel becomes 4 until a
            // swipe begins.
            ControlSpeedEnabled = false;

            // Canvas units, not pixels: `LateUpdate` scales the touch fraction by these so the nav
            // marker's anchored position lines up with the finger.
            canvasSize.x = GameManager.Instance2.canvasRectT.rect.width;
            canvasSize.y = GameManager.Instance2.canvasRectT.rect.height;

            // Hands control back for one frame, so a coroutine that yields on Init resumes on the
            // next frame.
            yield return null;
        }

        /// <summary>
        /// Each call creates a new iterator over Init, so every one of these must be run as a
        /// coroutine to take effect.
        /// </summary>
        public IEnumerator InitRoutine() { return Init(); }
        public IEnumerator InitRoutineB() { return Init(); }
        public IEnumerator InitRoutineC() { return Init(); }
        public IEnumerator InitRoutineD() { return Init(); }

        /// <summary>
        /// The start, restart, resume, pause and begin routines all run the same Init, so each of
        /// them moves startPosition to wherever the basket currently is.
        /// </summary>
        public IEnumerator CreateStartRoutine()
        {
            return Init();
        }

        public IEnumerator CreateRestartRoutine()
        {
            return Init();
        }

        public IEnumerator CreateResumeRoutine()
        {
            return Init();
        }

        public IEnumerator CreatePauseRoutine()
        {
            return Init();
        }

        public IEnumerator CreateBeginRoutine()
        {
            return Init();
        }

        /// <summary>
        /// Does nothing outside Play and BonusGame, so targets stored in other states only take
        /// effect once one of those states is reached.
        /// </summary>
        private void LateUpdate()
        {
            if (GameManager.Instance2.currentState == GameState.Play ||
                GameManager.Instance2.currentState == GameState.BonusGame)
            {
                // Closes part of the x gap each frame. Example: position x 0, target x 2, accel 10
                // and deltaTime 0.016 give t = 0.16, so x becomes 0.32 this frame.
                currPos.x = Mathf.Lerp(BasketTransform.position.x, targetPos.x,
                    accel * Time.deltaTime);
                // y is copied from the current position, so this loop never moves the basket
                // vertically.
                currPos.y = BasketTransform.position.y;
                BasketTransform.position = currPos;


                // Builds a new vector that keeps the stand's own y and takes only the basket's x.
                stand.position = new Vector2(currPos.x, stand.position.y);

                if (GameManager.Instance2.highball)
                {
                    var camY = GameManager.Instance2.camRootT.position.y;
                    // The nav marker is shown only while the camera root is above world y 10.
                    if (camY > 10f)
                    {
                        // navShown remembers the last state sent to OnNav, so OnNav is called
                        // once per crossing and not on every frame.
                        if (!navShown)
                        {
                            navShown = true;
                            GameManager.Instance2.OnNav(true);
                        }

                        if (isSwiping)
                        {
                            // Example: a touch at pixel x 540 on a 1080-wide screen gives 0.5.
                            // With a canvas width of 720, navPos becomes (360, 250); the y is
                            // fixed at 250.
                            touchFraction = lastTouchPosition.x / Screen.width;
                            navPos = new Vector2(touchFraction * canvasSize.x, 250f);
                        }

                        // Written every frame while the camera is above 10, even when not swiping,
                        // so the marker sits at the last stored navPos.
                        GameManager.Instance2.basketNav.rectT.anchoredPosition = navPos;
                    }
                    else
                    {
                        // Sends OnNav(false) once when the camera drops back to 10 or below, which
                        // mirrors the show branch.
                        if (navShown)
                        {
                            navShown = false;
                            GameManager.Instance2.OnNav(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the hit effect to the given world point and switches it on. Only the HideHitFx*
        /// methods switch it off again.
        /// </summary>
        public void FxHit(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(true);
        }

        /// <summary>
        /// The branches are checked in order and only the first match runs. In Quit or Continue it
        /// sets a target; in Start it starts play; in Setting it closes the menu only when
        /// `interactable` is set; in BonusResult it acts only when `quit` is set.
        /// </summary>
        protected override void OnTouchMoveQuit(Vector2 eventData)
        {
            if (GameManager.GetInstance().currentState == GameState.Quit ||
                GameManager.Instance2.currentState == GameState.Continue)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                // Only y is clamped; x follows the touch without any limit.
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
                // Passes true, so accel becomes controlSpeed exactly.
                ApplyFwgSpeedChunk(true);
            }
            else if (GameManager.Instance2.currentState == GameState.Start)
            {
                GameManager.GetInstance().StartPlay(false);
            }
            else if (GameManager.GetInstance().currentState == GameState.Setting &&
                     GameManager.GetInstance().interactable)
            {
                GameManager.GetInstance().AnimateMenu(false);
            }
            else if (GameManager.Instance2.currentState == GameState.BonusResult &&
                     GameManager.GetInstance().quit)
            {
                GameManager.Instance2.PopupQuit(false);
            }
        }

        /// <summary>
        /// Same ordered dispatch as OnTouchMoveQuit, but the target branch covers Continue and
        /// Lobby and sets full speed through ApplyFwgSpeedDelta(true).
        /// </summary>
        protected override void OnTouchMoveContinue(Vector2 eventData)
        {
            if (GameManager.GetInstance().currentState == GameState.Continue ||
                GameManager.Instance2.currentState == GameState.Lobby)
            {
                var targetWorldDomainPos =
                    GameManager.GetInstance().mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
                ApplyFwgSpeedDelta(true);
            }
            else if (GameManager.GetInstance().currentState == GameState.Start)
            {
                GameManager.GetInstance().SetContinuePlay(false);
            }
            else if (GameManager.GetInstance().currentState == GameState.Setting &&
                     GameManager.Instance2.interactable)
            {
                GameManager.GetInstance().ShowSettingsPanel(false);
            }
            else if (GameManager.Instance2.currentState == GameState.Lobby &&
                     GameManager.Instance2.quit)
            {
                GameManager.Instance2.PopupExitConfirm(true);
            }
        }

        /// <summary>
        /// Restores full speed: accel becomes controlSpeed.
        /// </summary>
        protected override void OnSwipeEndMid()
        {
            ApplyEubSpeedMid(true);
        }

        /// <summary>
        /// Only sets a target and leaves `accel` unchanged. While `tracking` is set, the y comes
        /// from the basket's current y instead of the clamped touch y.
        /// </summary>
        protected override void OnDragQuitBonus(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.Quit ||
                GameManager.Instance2.currentState == GameState.BonusResult)
            {
                var targetWorldDomainPos =
                    GameManager.GetInstance().mainCam.ScreenToWorldPoint(eventData);

                if (!GameManager.GetInstance().tracking)
                {
                    targetWorldDomainPos.y = Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y);
                }
                else
                {
                    // Keeps the target level with the basket, so the clamp to `bound` is skipped
                    // in this case.
                    targetWorldDomainPos.y = ControlTransform().position.y;
                }

                targetPos = new Vector2(targetWorldDomainPos.x, targetWorldDomainPos.y);
            }
        }

        /// <summary>
        /// Plain target update for Lobby and Play, with the y clamped and no speed change.
        /// </summary>
        protected override void OnDragLobbyPlay(Vector2 eventData)
        {
            if (GameManager.GetInstance().currentState == GameState.Lobby ||
                GameManager.GetInstance().currentState == GameState.Play)
            {
                var targetWorldDomainPos =
                    GameManager.GetInstance().mainCam.ScreenToWorldPoint(eventData);

                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        /// <summary>
        /// Write-only switch between two rates. With controlSpeed 8, true gives 8 and false gives
        /// 4. Swipe begin sets it true and swipe end sets it false.
        /// </summary>
        public bool ControlSpeedEnabled
        {
            set
            {
                if (value)
                {
                    accel = GameManager.Instance2.gameSetting.controlSpeed;
                }
                else
                {
                    accel = GameManager.Instance2.gameSetting.controlSpeed * 0.5f;
                }
            }
        }

        /// <summary>
        /// Passes false, so accel becomes controlSpeed × 1264. With controlSpeed 8 that is 10112,
        /// and with deltaTime 0.016 the Lerp fraction is far above 1, so the basket snaps to the
        /// target x.
        /// </summary>
        protected override void OnSwipeEndPlay()
        {
            ApplyEubSpeedAlt(false);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Transform PlayerTransform()
        {
            return transform;
        }

        /// <summary>
        /// Each Apply*Speed method follows this shape: true gives controlSpeed, and false gives
        /// controlSpeed times that method's own factor. For example, controlSpeed 8 with false here
        /// gives 13824.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyMainSpeed(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.Instance2.gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.Instance2.gameSetting.controlSpeed * 1728f;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyEubSpeed(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed * 410f;
            }
        }

        /// <summary>
        /// Called with false from OnSwipeEndSlow, which gives controlSpeed × 816.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyEubSpeedSlow(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed * 816f;
            }
        }

        /// <summary>
        /// Called with true from OnSwipeEndMid and OnSwipeEndBonus, so those events restore plain
        /// controlSpeed.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyEubSpeedMid(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed * 1048f;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyEubSpeedAlt(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed * 1264f;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyFwgSpeedWide(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.Instance2.gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.Instance2.gameSetting.controlSpeed * 1425f;
            }
        }

        /// <summary>
        /// Called with true from OnTouchMoveContinue and OnTapResultBonus, and with false from
        /// OnDragBonusQuit and OnSwipeEndSetup. The false case gives controlSpeed × 407.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyFwgSpeedDelta(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.Instance2.gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed * 407f;
            }
        }

        /// <summary>
        /// Called with true from OnTouchMoveQuit and with false from OnTwoFingerSwipeEnded, where
        /// it gives controlSpeed × 672.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyFwgSpeedChunk(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.Instance2.gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed * 672f;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyEubSpeedPlus(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.Instance2.gameSetting.controlSpeed * 92f;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyEubSpeedBoost(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed * 1233f;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ApplyFwgSpeedLite(bool fullSpeed)
        {
            if (fullSpeed)
            {
                accel = GameManager.Instance2.gameSetting.controlSpeed;
            }
            else
            {
                accel = GameManager.GetInstance().gameSetting.controlSpeed * 192f;
            }
        }

        /// <summary>
        /// Sets the target on the first touch in Play or BonusGame, with no change to speed.
        /// </summary>
        protected override void OnTouchBegan(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.Play ||
                GameManager.Instance2.currentState == GameState.BonusGame)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        protected override void OnDragBonusLobby(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.BonusGame ||
                GameManager.GetInstance().currentState == GameState.Lobby)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        protected override void OnSwipeEndBonus()
        {
            ApplyEubSpeedMid(true);
        }

        /// <summary>
        /// Same ordered dispatch style. The target branch (BonusGame or Quit) also sets accel to
        /// controlSpeed × 407; the other branches act in Start, in Setting when `interactable` is
        /// set, and in Play when `quit` is set.
        /// </summary>
        protected override void OnDragBonusQuit(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.BonusGame ||
                GameManager.GetInstance().currentState == GameState.Quit)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
                ApplyFwgSpeedDelta(false);
            }
            else if (GameManager.Instance2.currentState == GameState.Start)
            {
                GameManager.Instance2.SetContinuePlay(true);
            }
            else if (GameManager.GetInstance().currentState == GameState.Setting &&
                     GameManager.GetInstance().interactable)
            {
                GameManager.Instance2.OptionButtonOn(false);
            }
            else if (GameManager.Instance2.currentState == GameState.Play &&
                     GameManager.GetInstance().quit)
            {
                GameManager.GetInstance().PopupExitConfirm(true);
            }
        }

        /// <summary>
        /// Drops to half speed; it pairs with OnSwipeBeginAt, which raises to full speed.
        /// </summary>
        protected override void OnSwipeEnded()
        {
            ControlSpeedEnabled = false;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Transform CourtTransform()
        {
            return transform;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Transform BoardTransform()
        {
            return transform;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Transform HoopTransform()
        {
            return transform;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Transform ShelfTransform()
        {
            return transform;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Transform CatchTransform()
        {
            return transform;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Transform ControlTransform()
        {
            return transform;
        }

        /// <summary>
        /// Puts the basket back at the position recorded by the last Init and resets the stand, the
        /// net root and prevGo.
        /// </summary>
        public void Reset()
        {
            prevGo = null;
            BasketTransform.position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(0f, 0.3f);
            // targetPos is taken after the move, so LateUpdate does not ease the basket back
            // toward the old target.
            targetPos = BasketTransform.position;
        }

        /// <summary>
        /// Each of these runs the same full Reset.
        /// </summary>
        public void ResetMove() { Reset(); }
        public void ResetPosition() { Reset(); }
        public void ResetState() { Reset(); }
        public void StartPlay() { Reset(); }
        public void ResumePlay() { Reset(); }

        /// <summary>
        /// Same steps as Reset with a different net root offset. Because every accessor is the same
        /// transform, targetPos ends up equal to startPosition, just as in Reset.
        /// </summary>
        public void ResetToPositionA()
        {
            prevGo = null;
            ShelfTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(790f, 240f);
            targetPos = BoardTransform().position;
        }

        /// <summary>
        /// Same pattern as ResetToPositionA, differing only in the net root's local offset.
        /// </summary>
        public void ResetToPositionB()
        {
            prevGo = null;
            BoardTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(1462f, 884f);
            targetPos = HoopTransform().position;
        }

        public void ResetToPositionC()
        {
            prevGo = null;
            CatchTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(1715f, 949f);
            targetPos = CatchTransform().position;
        }

        public void ResetToPositionD()
        {
            prevGo = null;
            CatchTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(769f, 1718f);
            targetPos = ShelfTransform().position;
        }

        public void ResetToPositionE()
        {
            prevGo = null;
            PlayerTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(257f, 1115f);
            targetPos = CatchTransform().position;
        }

        public void ResetToPositionF()
        {
            prevGo = null;
            BoardTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(1356f, 19f);
            targetPos = BasketTransform.position;
        }

        public void ResetToPositionG()
        {
            prevGo = null;
            HoopTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(1278f, 536f);
            targetPos = ShelfTransform().position;
        }

        public void ResetToPositionH()
        {
            prevGo = null;
            HoopTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(1456f, 1601f);
            targetPos = PlayerTransform().position;
        }

        public void ResetToPositionI()
        {
            prevGo = null;
            ShelfTransform().position = startPosition;
            stand.position = Vector2.zero;
            netRoot.localPosition = new Vector2(784f, 1543f);
            targetPos = CatchTransform().position;
        }

        /// <summary>
        /// Moves the effect before hiding it, so the next activation of the same object starts at
        /// this point unless it is moved again.
        /// </summary>
        public void HideHitFxA(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(false);
        }

        public void HideHitFxB(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(false);
        }

        public void HideHitFxC(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(false);
        }

        /// <summary>
        /// Same behaviour as FxHit: place, then activate.
        /// </summary>
        public void ShowHitFxA(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(true);
        }

        public void ShowHitFxB(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(true);
        }

        public void ShowHitFxC(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(true);
        }

        public void ShowHitFxD(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(true);
        }

        public void ShowHitFxE(Vector2 eventData)
        {
            fxHit.position = eventData;
            fxHit.gameObject.SetActive(true);
        }

        /// <summary>
        /// Impulse mode changes velocity at once by force divided by mass. For example, with a mass
        /// of 2 the net end gains 8 units per second downward.
        /// </summary>
        public void AddForceNet()
        {
            netEnd.AddForce(Vector2.down * 16f, ForceMode2D.Impulse);
        }

        /// <summary>
        /// Force mode spreads the push over one physics step. With a fixedDeltaTime of 0.02 and a
        /// mass of 1, the velocity gains 18.2 units per second downward.
        /// </summary>
        public void PushNetDown()
        {
            netEnd.AddForce(Vector2.down * 910f, ForceMode2D.Force);
        }

        public void PushNetSoft()
        {
            netEnd.AddForce(Vector2.down * 1070f, ForceMode2D.Force);
        }

        /// <summary>
        /// Impulse mode like AddForceNet. With a mass of 2 this adds 719 units per second downward
        /// at once.
        /// </summary>
        public void PushNetStrong()
        {
            netEnd.AddForce(Vector2.down * 1438f, ForceMode2D.Impulse);
        }

        /// <summary>
        /// Same tracking rule as OnDragQuitBonus, for Quit or Gameover: the y is clamped unless
        /// `tracking` is set, in which case it stays at the basket's y.
        /// </summary>
        protected override void OnDragQuitGameover(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.Quit ||
                GameManager.Instance2.currentState == GameState.Gameover)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);

                if (!GameManager.Instance2.tracking)
                {
                    targetWorldDomainPos.y = Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y);
                }
                else
                {
                    targetWorldDomainPos.y = ControlTransform().position.y;
                }

                targetPos = new Vector2(targetWorldDomainPos.x, targetWorldDomainPos.y);
            }
        }

        /// <summary>
        /// Plain clamped target update for Init or Quit, with no speed change.
        /// </summary>
        protected override void OnDragInitQuit(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.Init ||
                GameManager.GetInstance().currentState == GameState.Quit)
            {
                var targetWorldDomainPos =
                    GameManager.GetInstance().mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        /// <summary>
        /// Plain clamped target update for Lobby or Init.
        /// </summary>
        protected override void OnDragLobbyInit(Vector2 eventData)
        {
            if (GameManager.GetInstance().currentState == GameState.Lobby ||
                GameManager.Instance2.currentState == GameState.Init)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        protected override void OnDragBonusLobbyAlt(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.BonusGame ||
                GameManager.Instance2.currentState == GameState.Lobby)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        /// <summary>
        /// During Play or BonusGame with `tracking` set, the target keeps the basket's own y, so
        /// the drag steers x only.
        /// </summary>
        protected override void OnDragPlayTracking(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.Play ||
                GameManager.Instance2.currentState == GameState.BonusGame)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);

                if (!GameManager.Instance2.tracking)
                {
                    targetWorldDomainPos.y = Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y);
                }
                else
                {
                    targetWorldDomainPos.y = BasketTransform.position.y;
                }

                targetPos = new Vector2(targetWorldDomainPos.x, targetWorldDomainPos.y);
            }
        }

        protected override void OnSwipeEndSlow()
        {
            ApplyEubSpeedSlow(false);
        }

        /// <summary>
        /// Plain clamped target update for Continue or Play.
        /// </summary>
        protected override void OnDragPlayContinue(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.Continue ||
                GameManager.GetInstance().currentState == GameState.Play)
            {
                var targetWorldDomainPos =
                    GameManager.GetInstance().mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        /// <summary>
        /// Tracking variant: the y comes from the basket's transform when `tracking` is set, and is
        /// clamped otherwise.
        /// </summary>
        protected override void OnDragContinueTracking(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.Continue ||
                GameManager.GetInstance().currentState == GameState.Continue)
            {
                var targetWorldDomainPos =
                    GameManager.GetInstance().mainCam.ScreenToWorldPoint(eventData);

                if (!GameManager.Instance2.tracking)
                {
                    targetWorldDomainPos.y = Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y);
                }
                else
                {
                    targetWorldDomainPos.y = ShelfTransform().position.y;
                }

                targetPos = new Vector2(targetWorldDomainPos.x, targetWorldDomainPos.y);
            }
        }

        /// <summary>
        /// Starting a swipe in Play or BonusGame aims the basket at the finger and raises accel to
        /// full controlSpeed. Outside those states the same ordered menu dispatch runs, with
        /// Setting gated on `interactable` and Quit gated on `quit`.
        /// </summary>
        protected override void OnSwipeBeginAt(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.Play ||
                GameManager.Instance2.currentState == GameState.BonusGame)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
                ControlSpeedEnabled = true;
            }
            else if (GameManager.Instance2.currentState == GameState.Start)
            {
                GameManager.Instance2.StartPlay(false);
            }
            else if (GameManager.Instance2.currentState == GameState.Setting &&
                     GameManager.Instance2.interactable)
            {
                GameManager.Instance2.OptionButtonOn(false);
            }
            else if (GameManager.Instance2.currentState == GameState.Quit &&
                     GameManager.Instance2.quit)
            {
                GameManager.Instance2.PopupQuit(false);
            }
        }

        /// <summary>
        /// Tracking variant for Play or Gameover; it sets only targetPos.
        /// </summary>
        protected override void OnDragPlayGameover(Vector2 eventData)
        {
            if (GameManager.GetInstance().currentState == GameState.Play ||
                GameManager.Instance2.currentState == GameState.Gameover)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);

                if (!GameManager.Instance2.tracking)
                {
                    targetWorldDomainPos.y = Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y);
                }
                else
                {
                    targetWorldDomainPos.y = ControlTransform().position.y;
                }

                targetPos = new Vector2(targetWorldDomainPos.x, targetWorldDomainPos.y);
            }
        }

        /// <summary>
        /// Plain clamped target update for BonusResult or Customize.
        /// </summary>
        protected override void OnDragResultCustomize(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.BonusResult ||
                GameManager.GetInstance().currentState == GameState.Customize)
            {
                var targetWorldDomainPos =
                    GameManager.GetInstance().mainCam.ScreenToWorldPoint(eventData);

                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        /// <summary>
        /// Passes false, so accel becomes controlSpeed × 407.
        /// </summary>
        protected override void OnSwipeEndSetup()
        {
            ApplyFwgSpeedDelta(false);
        }

        protected override void OnDragInitInit(Vector2 eventData)
        {
            if (GameManager.GetInstance().currentState == GameState.Init ||
                GameManager.GetInstance().currentState == GameState.Init)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
            }
        }

        /// <summary>
        /// Passes false: with controlSpeed 8, accel becomes 5376.
        /// </summary>
        protected override void OnTwoFingerSwipeEnded()
        {
            ApplyFwgSpeedChunk(false);
        }

        /// <summary>
        /// Sets accel to plain controlSpeed at the start of a fast swipe.
        /// </summary>
        protected override void OnSwipeStartFast()
        {
            ApplyEubSpeed(true);
        }

        /// <summary>
        /// Tracking variant for BonusResult or Continue, using the basket's y when `tracking` is
        /// set.
        /// </summary>
        protected override void OnDragResultContinue(Vector2 eventData)
        {
            if (GameManager.GetInstance().currentState == GameState.BonusResult ||
                GameManager.GetInstance().currentState == GameState.Continue)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);

                if (!GameManager.Instance2.tracking)
                {
                    targetWorldDomainPos.y = Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y);
                }
                else
                {
                    targetWorldDomainPos.y = HoopTransform().position.y;
                }

                targetPos = new Vector2(targetWorldDomainPos.x, targetWorldDomainPos.y);
            }
        }

        /// <summary>
        /// In BonusResult or BonusGame it sets a clamped target at full speed. In Setting with
        /// `interactable` it opens the settings panel (true), and in Play with `quit` it calls
        /// PopupExitConfirm(false).
        /// </summary>
        protected override void OnTapResultBonus(Vector2 eventData)
        {
            if (GameManager.Instance2.currentState == GameState.BonusResult ||
                GameManager.Instance2.currentState == GameState.BonusGame)
            {
                var targetWorldDomainPos =
                    GameManager.Instance2.mainCam.ScreenToWorldPoint(eventData);
                targetPos = new Vector2(targetWorldDomainPos.x, Mathf.Clamp(targetWorldDomainPos.y, bound.x, bound.y));
                ApplyFwgSpeedDelta(true);
            }
            else if (GameManager.Instance2.currentState == GameState.Start)
            {
                GameManager.GetInstance().StartPlay(false);
            }
            else if (GameManager.GetInstance().currentState == GameState.Setting &&
                     GameManager.GetInstance().interactable)
            {
                GameManager.GetInstance().ShowSettingsPanel(true);
            }
            else if (GameManager.GetInstance().currentState == GameState.Play &&
                     GameManager.GetInstance().quit)
            {
                GameManager.GetInstance().PopupExitConfirm(false);
            }
        }
    }
}
