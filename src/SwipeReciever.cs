/*
 * Turns single-finger Unity touch input into swipe events delivered through empty virtual hooks.
 * Update, called by Unity each frame, arms tracking when a touch begins away from UI, then each
 * frame measures how far touch 0 moved since the previous frame. Past a threshold it fires a start
 * hook once and a move hook each frame, and on release or cancel an end hook. Three Process
 * methods repeat the pattern with other hooks. All tracking state is static, shared by every
 * instance and subclass.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using ZALLEZO.CatchballBasket;

public class SwipeReciever : MonoBehaviour {

	/// <summary>
	/// isSwiping means a touch is tracked; isSwipeActive means it passed the threshold and the
	/// start hook fired. Update clears both on Ended or Canceled.
	/// </summary>
	protected static bool isSwiping;
	protected static bool isSwipeActive;
	/// <summary>
	/// If two instances run in one frame, the second measures against the position the first just
	/// stored and sees no movement.
	/// </summary>
	protected static Vector2 lastTouchPosition;

	/// <summary>
	/// Pixels per frame, tested per axis; either passing is enough. From (100,200) to
	/// (100.03,200.1): x moves 0.03, below 0.05, but y moves 0.1, so it counts.
	/// </summary>
	protected static float horizontalSwipeThreshold = 0.05f;
	protected static float verticalSwipeThreshold = 0.05f;

	/// <summary>
	/// Subclasses override only the hooks they need; positions passed are touch 0's screen position
	/// in that frame.
	/// </summary>
	protected virtual void OnTouchBegan (Vector2 pos) {}
	protected virtual void OnFirstTouchBegan (Vector2 pos) {}

	protected virtual void OnSecondTouchBegan (Vector2 pos) {}
	protected virtual void OnSecondTouchDown (Vector2 pos) {}
	protected virtual void OnTwoFingerSwipeBegan (Vector2 pos) {}

	protected virtual void OnSwipeMoved (Vector2 pos) {}
	protected virtual void OnMultiTouchMoved (Vector2 pos) {}
	protected virtual void OnSecondTouchMoved (Vector2 pos) {}

	protected virtual void OnSwipeEnded () {}
	protected virtual void OnTwoFingerSwipeEnded () {}
	protected virtual void OnSecondTouchEnded () {}
	protected virtual void OnSwipeReset () {}
	protected virtual void OnSwipeCancelled () {}
	protected virtual void OnSwipeFinished () {}
	protected virtual void OnDragEnded () {}
	protected virtual void OnPinchEnded () {}

	protected virtual void OnSwipeLeft (Vector2 pos) {}
	protected virtual void OnSwipeRight (Vector2 pos) {}
	protected virtual void OnSwipeUp (Vector2 pos) {}
	protected virtual void OnSwipeDown (Vector2 pos) {}

	protected virtual void OnSwipeStarted (Vector2 pos) {}
	protected virtual void OnSwipeBeginAt (Vector2 pos) {}
	protected virtual void OnSwipeMoving (Vector2 pos) { OnDragPlayTracking(pos); }
	protected virtual void OnSwipeDragged (Vector2 pos) {}
	protected virtual void OnTouchHeld (Vector2 pos) {}
	protected virtual void OnTouchReleased (Vector2 pos) {}
	protected virtual void OnPinchStarted (Vector2 pos) {}
	protected virtual void OnPinchMoved (Vector2 pos) {}

	// The names Controller gives the hooks above. Only the per-frame drag is reached: OnSwipeMoving
	// hands it on to OnDragPlayTracking.
	protected virtual void OnTouchMoveQuit (Vector2 pos) {}
	protected virtual void OnTouchMoveContinue (Vector2 pos) {}
	protected virtual void OnTapResultBonus (Vector2 pos) {}
	protected virtual void OnDragQuitBonus (Vector2 pos) {}
	protected virtual void OnDragLobbyPlay (Vector2 pos) {}
	protected virtual void OnDragBonusLobby (Vector2 pos) {}
	protected virtual void OnDragBonusQuit (Vector2 pos) {}
	protected virtual void OnDragQuitGameover (Vector2 pos) {}
	protected virtual void OnDragInitQuit (Vector2 pos) {}
	protected virtual void OnDragLobbyInit (Vector2 pos) {}
	protected virtual void OnDragBonusLobbyAlt (Vector2 pos) {}
	protected virtual void OnDragPlayTracking (Vector2 pos) {}
	protected virtual void OnDragPlayContinue (Vector2 pos) {}
	protected virtual void OnDragContinueTracking (Vector2 pos) {}
	protected virtual void OnDragPlayGameover (Vector2 pos) {}
	protected virtual void OnDragResultCustomize (Vector2 pos) {}
	protected virtual void OnDragInitInit (Vector2 pos) {}
	protected virtual void OnDragResultContinue (Vector2 pos) {}
	protected virtual void OnSwipeEndMid () {}
	protected virtual void OnSwipeEndPlay () {}
	protected virtual void OnSwipeEndBonus () {}
	protected virtual void OnSwipeEndSlow () {}
	protected virtual void OnSwipeEndSetup () {}
	protected virtual void OnSwipeStartFast () {}

	/// <summary>
	/// Follows Update's pattern with OnFirstTouchBegan, OnSwipeStarted and OnMultiTouchMoved; it
	/// has no Ended branch, so the flags stay set until Update clears them.
	/// </summary>
	protected virtual void ProcessSwipeOnFirstTouch () {
		if (GameManager.Instance2.isClick)
			return;

		if (Input.touchCount == 1) {
			Touch t = Input.GetTouch(0);

			if (t.phase == TouchPhase.Began) {
				lastTouchPosition = t.position;

				// This UI test ignores a single raycast hit.
				if (!IsPointerOverUIObject2())
				{
					isSwiping = true;
					OnFirstTouchBegan(lastTouchPosition);
				}
			}

			if (t.phase == TouchPhase.Moved) {
				isSwiping = true;
				if (isSwipeActive) {
					isSwipeActive = true;
					OnTwoFingerSwipeEnded();
				}
			}
		}

		if (isSwiping) {
			Vector2 delta;
			delta.x = Input.GetTouch(0).position.x - lastTouchPosition.x;
			delta.y = Input.GetTouch(0).position.y - lastTouchPosition.y;
			lastTouchPosition = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);

			Vector2 p = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);

			if (Mathf.Abs(delta.x) > horizontalSwipeThreshold || Mathf.Abs(delta.y) > verticalSwipeThreshold) {
				if (!isSwipeActive) {
					isSwipeActive = true;
					OnSwipeStarted(p);
				}
				OnMultiTouchMoved(p);
			}
		}
	}

	/// <summary>
	/// Subclasses that override Update must call base.Update to keep this detection.
	/// </summary>
	protected virtual void Update () {
		// While isClick is set nothing is read, so a release in that time goes unseen and
		// isSwiping stays set.
		if (GameManager.Instance2.isClick)
			return;

		if (Input.touchCount == 1) {
			Touch t = Input.GetTouch(0);

			if (t.phase == TouchPhase.Began) {
				lastTouchPosition = t.position;

				if (!IsPointerOverUIObject())
				{
					isSwiping = true;
					OnTouchBegan(lastTouchPosition);
				}
			}

			// Checked only with exactly one touch, so lifting one of two fingers does not end the
			// swipe.
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				isSwiping = false;
				if (isSwipeActive) {
					isSwipeActive = false;
					OnSwipeEnded();
				}
			}
		}

		// Two fingers lifted in the same frame give no single Ended touch; with no finger down
		// there is nothing to measure.
		if (isSwiping && Input.touchCount > 0) {
			// On the touch-down frame lastTouchPosition was just set to this position, so the
			// delta is zero and no move hook fires.
			Vector2 delta;
			delta.x = Input.GetTouch(0).position.x - lastTouchPosition.x;
			delta.y = Input.GetTouch(0).position.y - lastTouchPosition.y;
			lastTouchPosition = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);

			Vector2 p = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);

			// Frames under the threshold fire nothing but still move lastTouchPosition, so a slow
			// drag is measured frame by frame, never accumulated.
			if (Mathf.Abs(delta.x) > horizontalSwipeThreshold || Mathf.Abs(delta.y) > verticalSwipeThreshold) {
				if (!isSwipeActive) {
					isSwipeActive = true;
					OnSwipeBeginAt(p);
				}
				OnSwipeMoving(p);
			}
		}
	}

	/// <summary>
	/// Same pattern checked through GetInstance; the second Began test arms tracking even for a
	/// touch that began over UI.
	/// </summary>
	protected virtual void ProcessSwipeMixedTouches () {
		if (GameManager.GetInstance().isClick)
			return;

		if (Input.touchCount == 1) {
			Touch t = Input.GetTouch(0);

			if (t.phase == TouchPhase.Began) {
				lastTouchPosition = t.position;

				if (!IsPointerOverUIObject())
				{
					isSwiping = true;
					OnSecondTouchBegan(lastTouchPosition);
				}
			}

			if (t.phase == TouchPhase.Began) {
				isSwiping = true;
				if (isSwipeActive) {
					isSwipeActive = true;
					OnTwoFingerSwipeEnded();
				}
			}
		}

		if (isSwiping) {
			Vector2 delta;
			delta.x = Input.GetTouch(0).position.x - lastTouchPosition.x;
			delta.y = Input.GetTouch(0).position.y - lastTouchPosition.y;
			lastTouchPosition = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);

			Vector2 p = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);

			if (Mathf.Abs(delta.x) > horizontalSwipeThreshold || Mathf.Abs(delta.y) > verticalSwipeThreshold) {
				// isSwipeActive stays false, so OnSwipeRight fires on every frame past the
				// threshold, each followed by OnSwipeMoved.
				if (!isSwipeActive) {
					isSwipeActive = false;
					OnSwipeRight(p);
				}
				OnSwipeMoved(p);
			}
		}
	}

	/// <summary>
	/// Starts with tracking off: Began away from UI calls OnSecondTouchDown, and a later Moved
	/// phase arms tracking.
	/// </summary>
	protected virtual void ProcessSwipeWithSecondTouch () {
		if (GameManager.Instance2.isClick)
			return;

		if (Input.touchCount == 1) {
			Touch t = Input.GetTouch(0);

			if (t.phase == TouchPhase.Began) {
				lastTouchPosition = t.position;

				if (!IsPointerOverUIObject())
				{
					isSwiping = false;
					OnSecondTouchDown(lastTouchPosition);
				}
			}

			if (t.phase == TouchPhase.Moved) {
				isSwiping = true;
				if (isSwipeActive) {
					isSwipeActive = true;
					OnSecondTouchEnded();
				}
			}
		}

		if (isSwiping) {
			Vector2 delta;
			delta.x = Input.GetTouch(0).position.x - lastTouchPosition.x;
			delta.y = Input.GetTouch(0).position.y - lastTouchPosition.y;
			lastTouchPosition = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);

			Vector2 p = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);

			if (Mathf.Abs(delta.x) > horizontalSwipeThreshold || Mathf.Abs(delta.y) > verticalSwipeThreshold) {
				// isSwipeActive stays false, so OnSwipeStarted repeats before each OnSwipeMoved.
				if (!isSwipeActive) {
					isSwipeActive = false;
					OnSwipeStarted(p);
				}
				OnSwipeMoved(p);
			}

		}
	}

	private static bool IsPointerOverUIObject()
	{
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		// Tests lastTouchPosition, not the live touch, against every EventSystem raycaster; any
		// hit counts as over UI.
		eventDataCurrentPosition.position = lastTouchPosition;
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		return results.Count > 0;
	}

	private static bool IsPointerOverUIObject2()
	{
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = lastTouchPosition;
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		// Needs at least two hits, so a point under one raycast target counts as free.
		return results.Count > 1;
	}
}
