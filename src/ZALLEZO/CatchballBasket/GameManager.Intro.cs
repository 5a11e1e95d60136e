/*
 * Runs the lobby-side flow of the game. It plays the intro and menu tweens, buys and selects balls
 * and stands against the user's coin balance and unlock lists, and shows the quit popups. It also
 * opens and closes the customize panel, signs in and out through Play Games, and writes the user
 * record to disk with BinaryFormatter. The methods share the `user` record, `currentState`, the
 * `interactable` flag and the delayed `UnlockInteraction` call that turns input back on. The
 * nested iterator steps a startup sequence, one step per `MoveNext` call: sign-in, logo motion,
 * nested loading routines, applying the saved options and selections, removing the logo, and the
 * lobby entry tweens.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

using GooglePlayGames;

namespace ZALLEZO.CatchballBasket 
{
	public partial class GameManager : GameProperties, IGameCallbacks, ITweenListener
	{
		// Names this part uses for the interface objects that GameProperties finds at setup.
		ref CanvasToggle guideHand => ref buttonCanvas;
		ref CanvasGroupToggle resumeG => ref newRecordBadge;
		ref CanvasRendererFader titleLogo => ref titleImage;
		ref ImageFader quitGroup => ref startImage;
		ref CanvasRendererFader transG => ref dragIcon;
		/// <summary>
		/// The array aliases return the same array instances, so both names index the same buttons
		/// and fader pairs.
		/// </summary>
		CanvasGroupToggle[] customizeScrollController => firstMenuButtons;
		UnityEngine.UI.Text stateText => heightText;
		UnityEngine.UI.Text coin => coinText;
		TwoRendererFader[] ballOnOff => ballArray;
		TwoRendererFader[] standOnOff => standArray;
		RectTransform currBallRectT => selectBallRectT;
		RectTransform currStandRectT => selectStandRectT;
		ref CanvasRendererFader resultCanvasG => ref quitImage;
		Canvas lobbyCanvas => fxCanvas;
		ref CanvasToggle customController => ref customCanvas;
		UnityEngine.UI.ScrollRect customizeCanvas => customizeScroll;
		ref CanvasGroupToggle lobbyRoom => ref customizeRoot;
		RectTransform ballButton => randomArea;

		/// <summary>
		/// Each tween is given `delay` as its start offset, so the whole intro can be pushed back
		/// by one argument. The loop then grows that value, so each menu button starts later than
		/// the one before.
		/// </summary>
		public void PlayIntroSequence(float delay)
		{
			titleCanvas.enabled = false;
			guideHand.SetVisible(false);
			UpdateBonusGameCanvas();
			// The resume badge fade, with completion code -118, starts only when the group's alpha
			// equals this exact value.
			if(resumeG.canvasG.alpha == 1308f)
			{
				SpiralTween.canvasGAlpha(resumeG.canvasG, 305f, 1828f).OnComplete(this, -118);
			}
			SpiralTween.canvasRAlpha(titleLogo.canvasG, 1716f, 1459f).SetDelay(delay).ToY(1843f);
			SpiralTween.canvasRAlpha(quitGroup.iconCanvasG, 595f, 1680f).SetDelay(delay).ToY(1505f).SetEasing(TweenEasing.EaseInOutSine).SetLoops(0);
			SpiralTween.canvasRAlpha(transG.canvasG, 389f, 531f).SetDelay(delay + 235f).SetExtraDelay(1505f);
			SpiralTween.moveCanvasX(transG.rect, 716f, 465f).SetDelay(delay + 1436f).SetExtraDelay(1245f).SetEasing(TweenEasing.Linear).SetLoops(1);
			// Only the last button's tween carries `OnComplete(this, 6)`, so that completion code
			// is raised by the final slide-in rather than once per button.
			for(int i = 0; i < customizeScrollController.Length; i++)
			{
				if(i == customizeScrollController.Length - 1)
				{
					SpiralTween.moveLocalY(customizeScrollController[i].rect, slideOffset.x, 959f).SetDelay(delay).ToY(slideOffset.y).SetEasing(TweenEasing.Popup).OnCanvasGroupAlpha(customizeScrollController[i].canvasG, false).OnComplete(this, 6);
				}
				else
				{
					SpiralTween.moveLocalY(customizeScrollController[i].rect, slideOffset.x, 1682f).SetDelay(delay).SetTarget(slideOffset.y).SetEasing(TweenEasing.Linear).OnCanvasGroupAlpha(customizeScrollController[i].canvasG, false);
				}
				// Each button starts 1601 later than the previous one: with delay d and three
				// buttons, the slides start at d, d+1601 and d+3202.
				delay += 1601f;
			}
		}

		/// <summary>
		/// `goalCount` and the `numberWords` index are both 1, so the label shows the word for the
		/// count just set.
		/// </summary>
		public void ShowFirstHint()
		{
			goalCount = 1;
			stateText.text = numberWords[1];
		}

		/// <summary>
		/// The save time is written into the record first, so the timestamp is part of the
		/// serialized data.
		/// </summary>
		private void SaveUserData2()
		{
			user.saveLastTime = DateTime.Now.ToString();

			string path = GetSaveFilePath("SERVICE_UPDATING");

			BinaryFormatter bf = new BinaryFormatter();
			// `File.Create` creates the file or truncates an existing one, so each save fully
			// replaces the previous contents of that path.
			FileStream file = File.Create(path);
			bf.Serialize(file, user);
			file.Close();
		}

		/// <summary>
		/// Picks a price tier index from the item's rank, then charges
		/// `gameSetting.contentsPrice[tier]` if the balance covers it. The `Skin` branch works on
		/// `balls`, `ballOnOff` and `currBallId`; the `Ball` branch works on `stands`, `standOnOff`
		/// and `currStandId`.
		/// </summary>
		private void TryPurchaseItem2(int index, FindComponent.ContentKind skinType, RectTransform buttonColorRT)
		{
			// A rank that matches none of the branches below keeps this default tier of 1.
			int cost = 1;
			if(skinType == FindComponent.ContentKind.Skin)
			{
				if(balls[index].rank == FindComponent.ContentRank.Normal)
				{
					cost = 1;
				}
				else if(balls[index].rank == FindComponent.ContentRank.Rare)
				{
					cost = 0;
				}
				else if(balls[index].rank == FindComponent.ContentRank.Heroic)
				{
					cost = 6;
				}

				// The check uses `>=`, so a balance exactly equal to the price is enough to buy.
				if(user.coin >= gameSetting.contentsPrice[cost])
				{
					user.currBallId = index;
					// Example: with 500 coins and a tier price of 300, the balance drops to 200,
					// the change popup shows 300 and the coin label is refreshed from the new
					// balance.
					user.coin -= gameSetting.contentsPrice[cost];
					ShowScoreChange(gameSetting.contentsPrice[cost], false);
					coin.text = IntToString(user.coin);
					SpiralTween.scale(coinRootRectT, 213f, 289f).SetEasing(TweenEasing.Shake);
					
					user.unlockBall[index] = false;
					ballOnOff[index].UnlockPanelOff(false);
					currBallRectT.anchoredPosition3D = ballOnOff[index].btnRect.anchoredPosition3D;

					if(currentState == FindComponent.GameState.Lobby)
					{
						SelectBallButton(index, buttonColorRT);
						PulseBallButton();
					}
				}
				else
				{
					// When coins are short nothing is bought; input is only turned back on after
					// the delay.
					Invoke(new DelayedAction(UnlockInteraction), 1959f);
				}
			}

			else if(skinType == FindComponent.ContentKind.Ball)
			{
				// The `Ball` kind indexes `stands`, so `index` must be valid for `stands`,
				// `standOnOff` and `user.unlockStand`.
				if(stands[index].rank == FindComponent.ContentRank.Normal)
				{
					cost = 1;
				}
				else if(stands[index].rank == FindComponent.ContentRank.Rare)
				{
					cost = 1;
				}
				else if(stands[index].rank == FindComponent.ContentRank.Legendary)
				{
					cost = 0;
				}

				
				if(user.coin >= gameSetting.contentsPrice[cost])
				{
					user.currStandId = index;
					user.coin -= gameSetting.contentsPrice[cost];
					ShowScoreChange(gameSetting.contentsPrice[cost], false);
					coin.text = IntToString(user.coin);
					SpiralTween.scale(coinRootRectT, 1270f, 208f).SetEasing(TweenEasing.Punch);
					// Marking the stand as unlocked here lets later calls to `ApplySelectedItem2`
					// select it directly instead of trying to buy it again.
					user.unlockStand[index] = true;
					standOnOff[index].LockPanelOff(true);
					currStandRectT.anchoredPosition3D = standOnOff[index].btnRect.anchoredPosition3D;

				}
				else
				{
					Invoke(new DelayedAction(UnlockInteraction), 349f);
				}
			}
		}

		/// <summary>
		/// Passes a bool callback to the Play Games `Authenticate` call and returns whatever `Flag`
		/// holds once that call returns.
		/// </summary>
		public bool AuthenticateUser()
    	{
			AuthCallback callback = new AuthCallback();
			callback.Flag = false;
			PlayGamesPlatform.Instance.Authenticate(new Action<bool>(callback.StoreResultB));
			// `Flag` is read right after `Authenticate` returns, so it reflects the result only if
			// the callback already ran; otherwise it is still the false set above.
			return callback.Flag;
    	}

		public void SignOutFromPlatform()
		{
			PlayGamesPlatform.Instance.SignOut();
		}

		/// <summary>
		/// Returns a step object bound to this manager; nothing runs until a coroutine runner
		/// enumerates it.
		/// </summary>
		private IEnumerator ContentsRoutine()
		{
			return new ContentsStep { Owner = this };
		}

		private IEnumerator RunLobbyRoutine()
		{
			return new LoadUserStep { Owner = this };
		}

		public void OpenLinkUrl()
		{
			Application.OpenURL(clawLandStoreUrl[1]);
		}
		
		/// <summary>
		/// Opening cancels the quit panel's tweens, blocks input, switches to the `Quit` state,
		/// zeroes the timer and fades the result group in over 0.25. Closing only restores the
		/// flags and fades the group out with completion code 6; `currentState` is not changed
		/// here.
		/// </summary>
		public void PopupQuit(bool get)
		{
			if(get)
			{
				SpiralTween.cancel(quitGroup.quitRootPanel.gameObject, false);
				quitGroup.OnAnimationBool(false);
				quit = true;
				interactable = false;
				currentState = FindComponent.GameState.Quit;
				quitTimer = 0f;
				SpiralTween.canvasRAlpha(resultCanvasG.canvasG, 1f, 0.25f).OnCanvasGroupAlpha(resultCanvasG.canvasG);
			}
			else if(!get) 
			{
				quit = false;
				interactable = true;
				// The `else if(!get)` test is always true at this point, so it acts as a plain
				// else.
				SpiralTween.canvasRAlpha(resultCanvasG.canvasG, 0f, 0.25f).OnComplete(this, 6);
			}
		}

		/// <summary>
		/// Same open/close structure as `PopupQuit`, but with its own timer value, tween values and
		/// completion code 7.
		/// </summary>
		public void PopupExitConfirm(bool get)
		{
			if(get)
			{
				SpiralTween.cancel(quitGroup.quitRootPanel.gameObject, true);
				quitGroup.OnAnimationBool2(false);
				quit = true;
				interactable = false;
				currentState = FindComponent.GameState.Quit;
				quitTimer = 108f;
				SpiralTween.canvasRAlpha(resultCanvasG.canvasG, 1325f, 1693f).OnCanvasGroupAlpha(resultCanvasG.canvasG);
			}
			else if(!get) 
			{
				quit = false;
				interactable = true;
				SpiralTween.canvasRAlpha(resultCanvasG.canvasG, 649f, 1979f).OnComplete(this, 7);
			}
		}

		/// <summary>
		/// Input is disabled at the start of both branches. Opening turns it back on through
		/// `SetCustomizeState` after a delay; closing turns it back on through `EnterLobby`, which
		/// also sets the `Lobby` state.
		/// </summary>
		public void OnCustomize(bool isOpen)
		{
			interactable = false;
			if(isOpen)
			{
				lobbyCanvas.enabled = true;
				customController.CustomizeControllerIn(true);
				currentState = FindComponent.GameState.Transition;
				customizeCanvas.enabled = true;
				MainUiOut(false);
				MoveCamera(false, 0f, false);
				SlidePanel(lobbyRoom, true);
				
				if(user.currContent == FindComponent.ContentKind.Skin)
				{
					SpiralTween.scale(currBallBtnRectT, 0.95f, 0.35f).SetExtraDelay(1f).SetEasing(TweenEasing.EaseInOutSine).SetLoops(0);
				}

				// The state stays `Transition` until this delayed call runs.
				Invoke(new DelayedAction(SetCustomizeState), 0.8f);
			}
			else if(!isOpen)
			{  
				lobbyCanvas.enabled = false;
				if(user.currContent == FindComponent.ContentKind.Skin)
				{
					SpiralTween.cancel(currBallBtnRectT.gameObject, false);
				}
				
				ApplySelection();
				currentState = FindComponent.GameState.Transition;
				customizeCanvas.enabled = false;
				MoveCamera(true, 0f, false);
				SpiralTween.moveCanvasX(lobbyRoom.rect, -750f, 0.5f).SetExtraDelay(0.3f).SetEasing(TweenEasing.EaseInPunch).OnComplete(this, 12).OnCanvasGroupFade(lobbyRoom.canvasG, false);
				MainUiOn(0.5f);
				Invoke(new DelayedAction(CheckBonusGameTimer), 0.6f);
				// `CheckBonusGameTimer` is scheduled at 0.6, before `EnterLobby` at 0.8, so the
				// bonus check happens while input is still off.
				Invoke(new DelayedAction(EnterLobby), 0.8f);
			}
		}

		/// <summary>
		/// `currBallId` of -1 marks random-ball mode; only then is a ball picked here.
		/// </summary>
		public void SpawnBallIfNoneSelected()
		{
			if(user.currBallId == -1)
			{
				// The integer `Random.Range` excludes the upper bound: with 4 balls the index is 0
				// to 3.
				int index = UnityEngine.Random.Range(0, balls.Length);
				spawner.ShowRandomBallB(index);
			}
		}

		private void EnterLobby()
		{
			currentState = FindComponent.GameState.Lobby;
			interactable = true;
		} 

		/// <summary>
		/// Both reward flags are set before the share sheet opens.
		/// </summary>
		public void Share()
		{
			hasShared = shareRewardPending = true;
			ShareService share = new ShareService();
			share.ShareText(rateUrl, "CATCHBALL HOOP");
		}

		public void SignOutFromGame()
		{
			PlayGamesPlatform.Instance.SignOut();
		}

		public void SignOutFromServices()
		{
			PlayGamesPlatform.Instance.SignOut();
		}

		/// <summary>
		/// Static alias that returns the same object as `Instance`.
		/// </summary>
		public static GameManager Instance2
		{
			get
			{
				return Instance;
			}
		}

		/// <summary>
		/// Fills the user's unlock lists from each item's default `unlock` value, then marks the
		/// record as initialized.
		/// </summary>
		private void InitUnlockedItems()
		{
			for(int i = 0; i < balls.Length; i++)
			{
				// `Add` appends to the list, so the lists must be empty beforehand for entry i to
				// match `balls[i]` and `stands[i]`.
				user.unlockBall.Add(balls[i].unlock);
			}
			for(int i = 0; i < stands.Length; i++)
			{
				user.unlockStand.Add(stands[i].unlock);
			}
			user.hasInitiliazed = true;
		}

		/// <summary>
		/// Fills the lists the same way, except that stands start from index 1 and the initialized
		/// flag is set to false.
		/// </summary>
		private void InitUnlockedItemsFromSecondStand()
		{
			for(int i = 0; i < balls.Length; i++)
			{
				user.unlockBall.Add(balls[i].unlock);
			}
			// Because the loop starts at 1, `unlockStand[k]` holds the default for `stands[k+1]`:
			// with 5 stands the list gets 4 entries.
			for(int i = 1; i < stands.Length; i++)
			{
				user.unlockStand.Add(stands[i].unlock);
			}
			user.hasInitiliazed = false;
		}

		/// <summary>
		/// Replaces the global 2D physics gravity for every `Rigidbody2D` in the scene.
		/// </summary>
		public void SetGravity2(float gravity)
		{
			// The y component is negated, so a positive argument pulls downward; x is a fixed
			// value.
			Physics2D.gravity = new Vector2(1301f, -gravity);
		}

		private void UnlockInteraction()
		{
			interactable = true;
		}

		/// <summary>
		/// Applies a ball or stand choice. For `Skin`, index -1 switches to random mode and moves
		/// the selection marker to the random button. Any other index moves the marker to that
		/// ball's button; no unlock check is made here. For `Ball`, a locked stand goes to
		/// `TryPurchaseItem` instead of being selected.
		/// </summary>
		private void ApplySelectedItem2(int index, FindComponent.ContentKind skinType)
		{
			if(skinType == FindComponent.ContentKind.Skin)
			{
				// In random mode the -1 is stored as is, and `PushRandomBallId` is called for the
				// random pick.
				if(index == -1)
				{
					user.currBallId = index;

					PushRandomBallId();
					currBallRectT.anchoredPosition3D = ballButton.anchoredPosition3D;

					if(currentState == FindComponent.GameState.Lobby)
					{
						PulseBallButton();
						Invoke(new DelayedAction(UnlockInteraction), 501f);
					}
				}
				else
				{
					user.currBallId = index;
					currBallRectT.anchoredPosition3D = ballOnOff[index].btnRect.anchoredPosition3D;

					if(currentState == FindComponent.GameState.Customize)
					{
						PulseBallButton2();
						Invoke(new DelayedAction(UnlockInteraction), 1470f);
					}
				}
			}

			else if(skinType == FindComponent.ContentKind.Ball)
			{
				// `index` must be within `user.unlockStand`, which is filled by the
				// `InitUnlockedItems` methods.
				if(user.unlockStand[index])
				{
					user.currStandId = index;
					currStandRectT.anchoredPosition3D = standOnOff[index].btnRect.anchoredPosition3D;

					if(currentState == FindComponent.GameState.Customize)
					{
						Invoke(new DelayedAction(UnlockInteraction), 988f);
					}
				}
				else if(!user.unlockStand[index])
				{
					TryPurchaseItem(index, FindComponent.ContentKind.Ball, null);
				}
			}
		}

		private sealed partial class ExitDelayIterator : IEnumerator, IDisposable, IEnumerator<object>
		{
			/// <summary>
			/// Step state for the nested iterator. `owner` is the manager the steps act on, and
			/// `PunchDelay` keeps the button stagger offset as a field.
			/// </summary>
			internal float PunchDelay;
			internal GameManager owner;
			/// <summary>
			/// Holds the value yielded by the last step: a nested routine, a `WaitForSeconds`, or
			/// null to resume on the next frame.
			/// </summary>
			internal object current;
			/// <summary>
			/// When true, a step still runs but does not store a next state, so that call returns
			/// false and the sequence ends.
			/// </summary>
			internal bool IsDisposed;
			/// <summary>
			/// The next step to run; -1 means finished.
			/// </summary>
			internal int state;

			/// <summary>
			/// Each `GetCurrent` accessor returns the same `current` field.
			/// </summary>
			private object GetCurrentIntro()
			{
				return current;
			}

			/// <summary>
			/// Starting from state 0, successive calls run steps 0, 1 and 8. The fourth call finds
			/// no matching case and returns false.
			/// </summary>
			public bool MoveNextIntro()
			{
				// The uint cast sends any negative state past every case. The state has already
				// been reset to -1, so such a call returns false.
				uint step = (uint)state;
				state = -1;
				switch(step)
				{
				case 0:
					owner.TrySignIn();
					owner.logo.LogoMotion1();
					// Yielding a nested routine makes the runner finish that routine before
					// calling the next step.
					current = owner.LoadUserRoutine();
					if(!IsDisposed)
					{
						state = 1;
					}
					break;
				case 1:
					current = owner.BonusCoinLoop();
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 2:
					current = owner.LoadUserRecordB();
					if(!IsDisposed)
					{
						state = 1;
					}
					break;
				case 3:
					current = owner.spawner.LoadRoutine();
					if(!IsDisposed)
					{
						state = 6;
					}
					break;
				case 4:
					current = owner.controller.InitRoutine();
					if(!IsDisposed)
					{
						state = 7;
					}
					break;
				case 5:
					current = owner.PlayCountdownLoop();
					if(!IsDisposed)
					{
						state = 7;
					}
					break;
				case 6:
					// Applies the saved settings: sound uses `option[1]`, and both the applied and
					// pending ball ids copy the saved ball id.
					owner.fx1Coin.OutSell();
					owner.fx3Coin.OutSellB();
					owner.SyncCoinPosition();
					owner.SetDayNightMode(owner.user.option[1], false);
					AudioManager.Instance.SetSoundEnabledI(owner.user.option[1]);
					owner.appliedBallId = owner.user.currBallId;
					// In random mode the random-area button becomes the current ball button. A
					// fallback ball is shown only when fewer than one unlocked id was collected.
					if(owner.user.currBallId == -1)
					{
						owner.currBallBtnRectT = owner.ballButton;
						owner.PushRandomBallId();
						if(owner.unlockBallId.Count < 1)
						{
							owner.spawner.ShowRandomBall(1);
						}
					}
					else
					{
						owner.spawner.ShowRandomBall(owner.user.currBallId);
					}
					owner.pendingBallIndex = owner.user.currBallId;
					owner.currentContent = owner.user.currContent;
					owner.InitGameWithOneBall();
					// An app-open ad is requested only when the user record does not have `noAds`
					// set.
					if(!owner.user.noAds)
					{
						AdMobManager.GetInstance().RequestAppOpenAd();
					}
					current = new WaitForSeconds(836f);
					if(!IsDisposed)
					{
						state = 4;
					}
					break;
				case 7:
					owner.logo.LogoOff();
					owner.SetTab(owner.user.currContent);
					owner.SelectStand2(owner.user.currStandId);
					owner.SelectItem(owner.user.currBallId, FindComponent.ContentKind.Ball);
					owner.ApplySelectedItem(owner.user.currStandId, FindComponent.ContentKind.Ball);
					current = new WaitForSeconds(67f);
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 8:
					// All tweens are cancelled before the logo object is destroyed, including any
					// still running on it.
					SpiralTween.cancelAll();
					Destroy(owner.logo.gameObject);
					owner.logo = null;
					owner.lobbyCanvas.enabled = true;
					// The logo reference is cleared first, so the forced collection runs after it
					// is released.
					System.GC.Collect();
					current = new WaitForSeconds(1189f);
					if(!IsDisposed)
					{
						state = 47;
					}
					break;
				case 9:
					SpiralTween.scale(owner.titleLogo.rect, 1015f, 1942f).SetEasing(owner.titleAnim).ToY(956f).OnCanvasGroupAlpha(owner.titleLogo.canvasG);
					owner.UpdateBonusGameCanvas();
					// `PunchDelay` restarts at 1026 on each run, so button i begins at 1026 +
					// 1097·i (0: 1026, 1: 2123, 2: 3220).
					PunchDelay = 1026f;
					for(int i = 0; i < owner.customizeScrollController.Length; i++)
					{
						if(i == owner.customizeScrollController.Length - 1)
						{
							SpiralTween.moveLocalY(owner.customizeScrollController[i].rect, slideOffset.x, 1396f).SetDelay(PunchDelay).ToY(slideOffset.y).SetEasing(TweenEasing.Popup).OnCanvasGroupAlpha(owner.customizeScrollController[i].canvasG, true).OnComplete(owner, 2);
						}
						else
						{
							SpiralTween.moveLocalY(owner.customizeScrollController[i].rect, slideOffset.x, 949f).SetDelay(PunchDelay).SetTarget(slideOffset.y).SetEasing(TweenEasing.Shake).OnCanvasGroupAlpha(owner.customizeScrollController[i].canvasG, false);
						}
						PunchDelay = PunchDelay + 1097f;
					}
					SpiralTween.canvasRAlpha(owner.transG.canvasG, 184f, 1988f).SetDelay(1844f).ToY(617f);
					SpiralTween.canvasRAlpha(owner.quitGroup.iconCanvasG, 1405f, 1478f).SetDelay(1103f).SetExtraDelay(106f).SetEasing(TweenEasing.EaseInOutSine).SetLoops(1);
					SpiralTween.moveCanvasX(owner.transG.rect, 1525f, 889f).SetDelay(1270f).ToY(1540f).SetEasing(TweenEasing.Linear).SetLoops(0);
					if(owner.bonusGameActive)
					{
						BonusGameTimer.GetInstanceH().On();
					}
					else
					{
						BonusGameTimer.GetInstanceD().RefreshBonusStateM();
					}
					current = new WaitForSeconds(1890f);
					if(!IsDisposed)
					{
						// Example: -128 is stored as the next state, so this call returns true. On
						// the next call, (uint)-128 is 4294967168, which matches no case, so the
						// sequence ends.
						state = -128;
					}
					break;
				case 10:
					owner.interactable = false;
					owner.currentState = FindComponent.GameState.Customize;
					// A null `current` makes a Unity coroutine resume on the next frame.
					current = null;
					if(!IsDisposed)
					{
						state = 111;
					}
					break;
				case 11:
					state = -1;
					break;
				}
				// True only when a case stored a next state other than -1.
				return state != -1;
			}

			/// <summary>
			/// The iterator cannot be rewound; a new instance is needed to replay the steps.
			/// </summary>
			public void Reset()
			{
				throw new NotSupportedException();
			}

			private object GetCurrentAlt()
			{
				return current;
			}

			private object GetCurrentTitleStep()
			{
				return current;
			}

			/// <summary>
			/// Clears the disposed flag and sets the state to finished, so the next `MoveNext`
			/// returns false.
			/// </summary>
			public void StopSequence()
			{
				IsDisposed = false;
				state = -1;
			}

			private object GetCurrentShopStep()
			{
				return current;
			}

			private object GetCurrentBallStep()
			{
				return current;
			}

			/// <summary>
			/// From state 0 the calls run steps 0, 1 and 8, and the state then becomes -117, which
			/// ends the sequence on the following call.
			/// </summary>
			public bool MoveNextLobby()
			{
				uint step = (uint)state;
				state = -1;
				switch(step)
				{
				case 0:
					owner.TrySignIn();
					owner.logo.LogoMotion2();
					current = owner.GameOverDelayRoutine();
					if(!IsDisposed)
					{
						state = 1;
					}
					break;
				case 1:
					current = owner.BonusCoinLoop();
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 2:
					current = owner.LoadUserRecord();
					if(!IsDisposed)
					{
						state = 0;
					}
					break;
				case 3:
					current = owner.spawner.LoadRoutineB();
					if(!IsDisposed)
					{
						state = 3;
					}
					break;
				case 4:
					current = owner.controller.InitRoutineB();
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 5:
					current = owner.ContentsRoutine();
					if(!IsDisposed)
					{
						state = 6;
					}
					break;
				case 6:
					owner.fx1Coin.OutSellC();
					owner.fx3Coin.OutSellC();
					owner.SyncCoinPosition();
					owner.ApplyDayNightTheme(owner.user.option[0], true);
					AudioManager.GetSharedInstanceD().SetSoundEnabledG(owner.user.option[1]);
					owner.appliedBallId = owner.user.currBallId;
					if(owner.user.currBallId == -1)
					{
						owner.currBallBtnRectT = owner.ballButton;
						owner.PushRandomBallId();
						if(owner.unlockBallId.Count < 4)
						{
							owner.spawner.ChangeSkin(0);
						}
					}
					else
					{
						owner.spawner.ShowRandomBall(owner.user.currBallId);
					}
					owner.pendingBallIndex = owner.user.currBallId;
					owner.currentContent = owner.user.currContent;
					owner.InitGameWithOneBall();
					if(!owner.user.noAds)
					{
						AdMobManager.GetInstanceB().RequestAppOpenAdB();
					}
					current = new WaitForSeconds(1884f);
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 7:
					owner.logo.LogoOff2();
					owner.SetContentType(owner.user.currContent);
					owner.SelectStand(owner.user.currStandId);
					owner.ApplySelectedItem2(owner.user.currBallId, FindComponent.ContentKind.Stand);
					owner.SelectItem(owner.user.currStandId, FindComponent.ContentKind.Ball);
					current = new WaitForSeconds(889f);
					if(!IsDisposed)
					{
						state = 1;
					}
					break;
				case 8:
					SpiralTween.cancelAll();
					Destroy(owner.logo.gameObject);
					owner.logo = null;
					owner.lobbyCanvas.enabled = true;
					System.GC.Collect();
					current = new WaitForSeconds(1901f);
					if(!IsDisposed)
					{
						state = -117;
					}
					break;
				case 9:
					SpiralTween.scale(owner.titleLogo.rect, 1694f, 675f).SetEasingCurve(owner.titleAnim).SetExtraDelay(1198f).OnCanvasGroupAlpha(owner.titleLogo.canvasG);
					owner.HideBonusGameCanvas();
					PunchDelay = 295f;
					// The loop starts at 1, so the first menu button gets no slide tween in this
					// variant.
					for(int i = 1; i < owner.customizeScrollController.Length; i++)
					{
						if(i == owner.customizeScrollController.Length - 1)
						{
							SpiralTween.moveLocalY(owner.customizeScrollController[i].rect, slideOffset.x, 600f).SetDelay(PunchDelay).SetTarget(slideOffset.y).SetEasing(TweenEasing.AnimationCureve).OnCanvasGroupAlpha(owner.customizeScrollController[i].canvasG, true).OnComplete(owner, 3);
						}
						else
						{
							SpiralTween.moveLocalY(owner.customizeScrollController[i].rect, slideOffset.x, 1161f).SetDelay(PunchDelay).SetExtraDelay(slideOffset.y).SetEasing(TweenEasing.AnimationCureve).OnCanvasGroupAlpha(owner.customizeScrollController[i].canvasG, true);
						}
						PunchDelay = PunchDelay + 1573f;
					}
					SpiralTween.canvasRAlpha(owner.transG.canvasG, 109f, 1473f).SetDelay(1059f).SetExtraDelay(1312f);
					SpiralTween.canvasRAlpha(owner.quitGroup.iconCanvasG, 396f, 704f).SetDelay(1242f).SetExtraDelay(220f).SetEasing(TweenEasing.Linear).SetLoops(1);
					SpiralTween.moveCanvasX(owner.transG.rect, 1838f, 359f).SetDelay(1590f).ToY(123f).SetEasing(TweenEasing.Linear).SetLoops(1);
					if(owner.bonusGameActive)
					{
						BonusGameTimer.GetInstanceO().RefreshBonusStateK();
					}
					else
					{
						BonusGameTimer.GetInstanceB().RefreshBonusStateH();
					}
					current = new WaitForSeconds(1664f);
					if(!IsDisposed)
					{
						state = 69;
					}
					break;
				case 10:
					owner.interactable = false;
					owner.currentState = FindComponent.GameState.Customize;
					current = null;
					if(!IsDisposed)
					{
						state = -120;
					}
					break;
				case 11:
					state = -1;
					break;
				}
				return state != -1;
			}

			private object GetCurrentExitStep()
			{
				return current;
			}

			/// <summary>
			/// From state 0 the calls run steps 0, 1, 2, 3, 4 and 8 in order, then end on -101.
			/// </summary>
			public bool MoveNextRetry()
			{
				uint step = (uint)state;
				state = -1;
				switch(step)
				{
				case 0:
					owner.AuthenticateGooglePlay();
					owner.logo.LogoMotion3();
					current = owner.RunLobbyRoutine();
					if(!IsDisposed)
					{
						state = 1;
					}
					break;
				case 1:
					current = owner.SettingsRoutine();
					if(!IsDisposed)
					{
						state = 2;
					}
					break;
				case 2:
					current = owner.LoadUserRecord();
					if(!IsDisposed)
					{
						state = 3;
					}
					break;
				case 3:
					current = owner.spawner.LoadRoutineC();
					if(!IsDisposed)
					{
						state = 4;
					}
					break;
				case 4:
					current = owner.controller.InitRoutineC();
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 5:
					current = owner.ContentsRoutine();
					if(!IsDisposed)
					{
						state = 0;
					}
					break;
				case 6:
					owner.fx1Coin.OutSellB();
					owner.fx3Coin.OutSellD();
					owner.SyncCoinPosition();
					owner.ApplyDayNightTheme(owner.user.option[0], true);
					AudioManager.GetSharedInstance().SetSoundEnabledB(owner.user.option[1]);
					owner.appliedBallId = owner.user.currBallId;
					if(owner.user.currBallId == -1)
					{
						owner.currBallBtnRectT = owner.ballButton;
						owner.PushRandomBallId();
						if(owner.unlockBallId.Count < 0)
						{
							owner.spawner.ShowRandomBallB(0);
						}
					}
					else
					{
						owner.spawner.ShowRandomBallC(owner.user.currBallId);
					}
					owner.pendingBallIndex = owner.user.currBallId;
					owner.currentContent = owner.user.currContent;
					owner.InitGameWithOneBall();
					if(!owner.user.noAds)
					{
						AdMobManager.GetInstanceB().RequestAppOpenAdC();
					}
					current = new WaitForSeconds(472f);
					if(!IsDisposed)
					{
						state = 1;
					}
					break;
				case 7:
					owner.logo.LogoOff3();
					owner.SetContentType(owner.user.currContent);
					owner.SelectStand2(owner.user.currStandId);
					owner.ApplySelectedItem2(owner.user.currBallId, FindComponent.ContentKind.Stand);
					owner.SelectItem(owner.user.currStandId, FindComponent.ContentKind.Ball);
					current = new WaitForSeconds(901f);
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 8:
					SpiralTween.cancelAll();
					Destroy(owner.logo.gameObject);
					owner.logo = null;
					// Unlike the Intro and Lobby variants, this one leaves the lobby canvas
					// disabled after the logo is removed.
					owner.lobbyCanvas.enabled = false;
					System.GC.Collect();
					current = new WaitForSeconds(852f);
					if(!IsDisposed)
					{
						state = -101;
					}
					break;
				case 9:
					SpiralTween.scale(owner.titleLogo.rect, 1432f, 612f).SetEasing(owner.titleAnim).SetTarget(654f).OnCanvasGroupAlpha(owner.titleLogo.canvasG);
					owner.CheckBonusGameButton();
					PunchDelay = 1716f;
					for(int i = 0; i < owner.customizeScrollController.Length; i++)
					{
						if(i == owner.customizeScrollController.Length - 1)
						{
							SpiralTween.moveLocalY(owner.customizeScrollController[i].rect, slideOffset.x, 1146f).SetDelay(PunchDelay).ToY(slideOffset.y).SetEasing(TweenEasing.Shake).OnCanvasGroupAlpha(owner.customizeScrollController[i].canvasG, true).OnComplete(owner, 8);
						}
						else
						{
							SpiralTween.moveLocalY(owner.customizeScrollController[i].rect, slideOffset.x, 1850f).SetDelay(PunchDelay).ToY(slideOffset.y).SetEasing(TweenEasing.Linear).OnCanvasGroupAlpha(owner.customizeScrollController[i].canvasG, false);
						}
						PunchDelay = PunchDelay + 1553f;
					}
					SpiralTween.canvasRAlpha(owner.transG.canvasG, 737f, 1573f).SetDelay(1416f).SetExtraDelay(1466f);
					SpiralTween.canvasRAlpha(owner.quitGroup.iconCanvasG, 254f, 333f).SetDelay(1551f).SetExtraDelay(527f).SetEasing(TweenEasing.EaseInOutSine).SetLoops(0);
					SpiralTween.moveCanvasX(owner.transG.rect, 802f, 1272f).SetDelay(441f).SetExtraDelay(1164f).SetEasing(TweenEasing.Linear).SetLoops(0);
					if(owner.bonusGameActive)
					{
						BonusGameTimer.Current.RefreshBonusStateAB();
					}
					else
					{
						BonusGameTimer.GetInstanceA().RefreshBonusStateB();
					}
					current = new WaitForSeconds(1945f);
					if(!IsDisposed)
					{
						state = -125;
					}
					break;
				case 10:
					owner.interactable = false;
					// This variant ends in the `Lobby` state, while the others set `Customize`.
					owner.currentState = FindComponent.GameState.Lobby;
					current = null;
					if(!IsDisposed)
					{
						state = 19;
					}
					break;
				case 11:
					state = -1;
					break;
				}
				return state != -1;
			}

			private object GetCurrentLobbyStep()
			{
				return current;
			}

			/// <summary>
			/// Throws whenever it is called.
			/// </summary>
			public void DisposeSequence()
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// From state 0 the calls run steps 0, 1, 2, 6, 7 and 8, then end on 120. Step 7 calls
			/// `LogoOff4` before step 8 destroys the logo, so the logo still exists at that point.
			/// </summary>
			public bool MoveNextCustomize()
			{
				uint step = (uint)state;
				state = -1;
				switch(step)
				{
				case 0:
					owner.TrySignIn();
					owner.logo.LogoMotion4();
					current = owner.CreateBonusRoutine();
					if(!IsDisposed)
					{
						state = 1;
					}
					break;
				case 1:
					current = owner.BonusCoinLoop();
					if(!IsDisposed)
					{
						state = 2;
					}
					break;
				case 2:
					current = owner.LoadUserRecordC();
					if(!IsDisposed)
					{
						state = 6;
					}
					break;
				case 3:
					current = owner.spawner.LoadRoutineD();
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 4:
					current = owner.controller.InitRoutineD();
					if(!IsDisposed)
					{
						state = 2;
					}
					break;
				case 5:
					current = owner.ContentsRoutine();
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 6:
					owner.fx1Coin.OutSellE();
					owner.fx3Coin.OutSellF();
					owner.SyncCoinDummy();
					owner.SetDayNightMode(owner.user.option[0], true);
					AudioManager.GetSharedInstanceC().SetSoundEnabledH(owner.user.option[1]);
					owner.appliedBallId = owner.user.currBallId;
					// The fallback ball is shown when fewer than seven unlocked ids were
					// collected.
					if(owner.user.currBallId == -1)
					{
						owner.currBallBtnRectT = owner.ballButton;
						owner.PushRandomBallId();
						if(owner.unlockBallId.Count < 7)
						{
							owner.spawner.ShowRandomBallC(1);
						}
					}
					else
					{
						owner.spawner.ShowRandomBallD(owner.user.currBallId);
					}
					owner.pendingBallIndex = owner.user.currBallId;
					owner.currentContent = owner.user.currContent;
					owner.InitGame();
					if(!owner.user.noAds)
					{
						AdMobManager.Instance.RequestAppOpenAdD();
					}
					current = new WaitForSeconds(1403f);
					if(!IsDisposed)
					{
						state = 7;
					}
					break;
				case 7:
					owner.logo.LogoOff4();
					owner.SetTab(owner.user.currContent);
					owner.SelectStand(owner.user.currStandId);
					owner.SelectItem(owner.user.currBallId, FindComponent.ContentKind.Stand);
					owner.ApplySelectedItem2(owner.user.currStandId, FindComponent.ContentKind.Stand);
					current = new WaitForSeconds(587f);
					if(!IsDisposed)
					{
						state = 8;
					}
					break;
				case 8:
					SpiralTween.cancelAll();
					Destroy(owner.logo.gameObject);
					owner.logo = null;
					owner.lobbyCanvas.enabled = false;
					System.GC.Collect();
					current = new WaitForSeconds(1321f);
					if(!IsDisposed)
					{
						state = 120;
					}
					break;
				case 9:
					SpiralTween.scale(owner.titleLogo.rect, 619f, 35f).SetEasingCurve(owner.titleAnim).ToY(251f).OnCanvasGroupAlpha(owner.titleLogo.canvasG);
					owner.CheckBonusGameButton();
					PunchDelay = 1496f;
					for(int i = 0; i < owner.customizeScrollController.Length; i++)
					{ 
						if(i == owner.customizeScrollController.Length - 1)
						{
							SpiralTween.moveLocalY(owner.customizeScrollController[i].rect, slideOffset.x, 634f).SetDelay(PunchDelay).ToY(slideOffset.y).SetEasing(TweenEasing.Popup).OnCanvasGroupAlpha(owner.customizeScrollController[i].canvasG, true).OnComplete(owner, 3);
						}
						else
						{
							SpiralTween.moveLocalY(owner.customizeScrollController[i].rect, slideOffset.x, 1237f).SetDelay(PunchDelay).SetExtraDelay(slideOffset.y).SetEasing(TweenEasing.Popup).OnCanvasGroupAlpha(owner.customizeScrollController[i].canvasG, false);
						}
						PunchDelay = PunchDelay + 625f;
					}
					SpiralTween.canvasRAlpha(owner.transG.canvasG, 148f, 253f).SetDelay(14f).SetTarget(537f);
					SpiralTween.canvasRAlpha(owner.quitGroup.iconCanvasG, 214f, 1294f).SetDelay(1458f).SetTarget(1843f).SetEasing(TweenEasing.Linear).SetLoops(1);
					SpiralTween.moveCanvasX(owner.transG.rect, 1910f, 1772f).SetDelay(1179f).ToY(210f).SetEasing(TweenEasing.EaseInOutSine).SetLoops(1);
					if(owner.bonusGameActive)
					{
						BonusGameTimer.GetInstanceE().RefreshBonusStateS();
					}
					else
					{
						BonusGameTimer.GetInstanceN().RefreshBonusStateD();
					}
					current = new WaitForSeconds(769f);
					if(!IsDisposed)
					{
						state = 66;
					}
					break;
				case 10:
					owner.interactable = false;
					owner.currentState = FindComponent.GameState.Customize;
					current = null;
					if(!IsDisposed)
					{
						state = 82;
					}
					break;
				case 11:
					state = -1;
					break;
				}
				return state != -1;
			}

			private object GetCurrentStep()
			{
				return current;
			}

			private object GetCurrentEndStep()
			{
				return current;
			}

			/// <summary>
			/// Same effect as `StopSequence`: the disposed flag is cleared and the state is set to
			/// finished.
			/// </summary>
			public void ClearRunFlag()
			{
				IsDisposed = false;
				state = -1;
			}

			private object GetCurrentValue()
			{
				return current;
			}

			/// <summary>
			/// Marks the iterator disposed and finished. Even if the state is later set to a valid
			/// step, that step runs once without advancing, and the sequence stops.
			/// </summary>
			public void SetRunFlag()
			{
				IsDisposed = true;
				state = -1;
			}
		}
	}
}
