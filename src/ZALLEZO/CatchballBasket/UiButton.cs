/*
 * Forwards pointer input on a UI button to the game manager. A press sets the manager's shared
 * click flag and scales the button up, and a release clears the flag and scales it back to 1. A
 * click is passed on only under the manager's gate, with extra arguments for the two content
 * button kinds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZALLEZO.CatchballBasket
{
	public class UiButton : FindComponent, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
	{
		private IGameCallbacks clickHandler;
		public ButtonId select;
		public int id;
		private float prevScale;
		public void OnPointerClick(PointerEventData eventData)
		{
			// Clicks are ignored while the manager isn't interactable or is in the Transition
			// state.
			if (GameManager.Instance2.interactable && GameManager.Instance2.currentState != GameState.Transition)
			{
				// Content buttons play their sound here instead of on press, so it sounds only for
				// clicks that pass the gate.
				if (select == ButtonId.ContentsBall)
				{
					AudioManager.Instance.PlayOneShot(2);
					clickHandler.OnClick(id, select, ButtonRect);
				}
				else if (select == ButtonId.ContentsStand)
				{
					AudioManager.Instance.PlayOneShot(2);
					clickHandler.OnClick(id, select);
				}
				else
				{
					clickHandler.OnClick(select);
				}
			}
		}
		private RectTransform ButtonRect{get{return GetComponent<RectTransform>();}}
		private void Start()
		{
			clickHandler = GameManager.Instance2;
		}
		public void OnPointerUp(PointerEventData eventData)
		{
			GameManager.Instance2.isClick = false;
			prevScale = ButtonRect.localScale.x;
			// Tap buttons scale only along X. Other buttons scale evenly unless they are the
			// manager's current ball button rect.
			if (select == ButtonId.TapBall || select == ButtonId.TapStand)
			{
				SpiralTween.scaleX(ButtonRect, 1f, 0.1f).easeOut(prevScale);
			}
			else if (GameManager.Instance2.currBallBtnRectT != ButtonRect)
			{
				SpiralTween.scale(ButtonRect, 1f, 0.1f).easeOut(prevScale);
			}
		}
		public void OnPointerDown(PointerEventData eventData)
		{
			GameManager.Instance2.isClick = true;
			if (select != ButtonId.ContentsBall && select != ButtonId.ContentsStand)
			{
				AudioManager.Instance.PlayOneShot(2);
			}
			if (select == ButtonId.TapBall || select == ButtonId.TapStand)
			{
				SpiralTween.scaleX(ButtonRect, 1.05f, 0.1f).easeOut(1f);
			}
			else if (GameManager.Instance2.currBallBtnRectT != ButtonRect)
			{
				SpiralTween.scale(ButtonRect, 1.1f, 0.1f).easeOut(1f);
			}
		}
	}
}
