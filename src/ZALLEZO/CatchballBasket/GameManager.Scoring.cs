/*
 * Handles the scoring and flow side of the basket game's GameManager. It keeps score and the
 * perfect-shot combo, animates hit and coin labels, and runs the lobby, shop and customise
 * transitions. It also advances rounds by tuning spawner delay, gravity and high-ball timing, and
 * after a round it picks an ad, hint or popup. Other jobs are saving the user object to a binary
 * file, opening leaderboards and switching the scene between day and night colours. The methods
 * share currentState, currScore, comboScore with the continuing flag, goalCount with the goal
 * array, coinsFading, setCount and nextAction. Delayed steps are scheduled by method name through
 * the Invoke wrapper. Many tween chains pass this with an integer code, and the numbered switch
 * near the end handles the same codes.
 */
using ZALLEZO;
using ZALLEZO.CatchballBasket;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace ZALLEZO.CatchballBasket
{
    public partial class GameManager : GameProperties, IGameCallbacks, ITweenListener
    {
        // Names this part uses for the interface objects that GameProperties finds at setup.
        ref CanvasTextFader scoreTxt => ref scoreLabel;
        /// <summary>
        /// These ref-returning properties alias the fields, so assigning through an alias, or
        /// passing it on by ref, writes the underlying field directly.
        /// </summary>
        ref CanvasGroupToggle popupPanel => ref newRecordBadge;
        ref CanvasGroupToggle hudPanel => ref heightPanel;
        Text logoCountText => heightText;
        ref ImageFader debugmask => ref startImage;
        ImageRaycastFader[] contentsCtrller => endMenuButtons;
        ref CanvasRendererFader continueBtn => ref freeCoinIcon;
        ref AdsMovieFader bonusPopup => ref adsMovie;
        ref CanvasRendererFader hintWord => ref customGetImage;
        CanvasRenderer bonusGameTimeDim => bonusButtonActive;
        ref CanvasRendererFader bonusTimerPanel => ref bonusButtonCoin;
        RectTransform customizeWindowImg => settingIconRectT;
        DualRendererGroup[] customizeWindow => subButtons;
        CanvasRenderer bonusGameDim => bonusGameSubtitle;
        ref CanvasTextFader hitResult => ref fxScoreLabel;
        ref CanvasRendererFader perfectTimesPos => ref fxPerfectImage;
        RectTransform hitScore => fxPerfectRectT;
        ref CanvasTextFader perfectTimesTxt => ref fxPerfectLabel;
        CanvasRendererFader[] coinChangeAnim => fxAddCoins;
        ref CanvasGroupToggle influStr => ref fxAddCoin;
        Text influStrTxt => fxAddCoinText;
        ref CanvasGroupToggle menuPanel => ref customizeRoot;
        ScrollRect loadingWindow => customizeScroll;
        RectTransform ballCursor => selectBallRectT;
        RectTransform standCursor => selectStandRectT;
        RectTransform randomBallBtnRect => randomArea;
        TwoRendererFader[] customizeBallBtns => ballArray;
        TwoRendererFader[] customizeStandBtns => standArray;
        ref CanvasToggle questCtrller => ref customCanvas;
        ref CanvasToggle scoreCtrller => ref buttonCanvas;
        Canvas loadingDim => scoreCanvas;
        Canvas privacyPolicy => titleCanvas;
        /// <summary>
        /// Thin alias; RefreshMenu(x) behaves exactly like MainUiOut(x).
        /// </summary>
        void RefreshMenu(bool value) => MainUiOut(value);

        /// <summary>
        /// mode true goes back to the title screen and schedules SetLobbyState; mode false leaves
        /// the menu for the main screen, commits the customise selection, and schedules the intro,
        /// bonus timer and EnterLobby steps.
        /// </summary>
        public void TransitionToLobby(bool mode)
        {
            // Interaction is re-enabled up front in both branches; the later tween and Invoke
            // steps run while input is already accepted.
            interactable = true;
            if (mode)
            {
                logo.enabled = false;
                questCtrller.AlarmAppear(false);
                currentState = FindComponent.GameState.Title;
                loadingWindow.enabled = false;
                RefreshMenu(false);
                MoveCameraRoot(true, 544f, true);
                SlideContinuePanel(menuPanel, false);
                // When the ball tab is current, the selected ball button gets a looping pulse; the
                // other branch cancels the same tween on the way out.
                if (user.currContent == FindComponent.ContentKind.Ball)
                {
                    SpiralTween.scale(currBallBtnRectT, 676f, 64f).fcXiZZgiibi(253f).ffd(TweenEasing.EaseInOutSine)
                        .ffq(1);
                }
                // The delay is in seconds, because the wrapper forwards to MonoBehaviour.Invoke by
                // name.
                Invoke(new DelayedAction(SetLobbyState), 409f);
            }
            else
            {
                logo.enabled = false;
                if (user.currContent == FindComponent.ContentKind.Ball)
                {
                    // Stops the pulse started when the menu opened, so the button does not keep
                    // animating once the menu is gone.
                    SpiralTween.cancel(currBallBtnRectT.gameObject, true);
                }
                // Commits the user's chosen ball and stand to the spawner and scene before play
                // resumes, and flags a save if either changed.
                ApplySelection();
                currentState = FindComponent.GameState.FadeToMain;
                loadingWindow.enabled = false;
                MoveCameraRoot(false, 1980f, false);
                // The panel slide passes this with code -26, a value that has no case in the
                // numbered switch below.
                SpiralTween.moveCanvasX(menuPanel.GroupRect, 426f, 329f).fcXiZZgiibi(623f).ffd(TweenEasing.EaseInPunch)
                    .ffu(this, -26)
                    .fej(menuPanel.GroupCanvas, true);
                PlayIntroSequence(1573f);
                Invoke(new DelayedAction(ShowBonusTimer), 1561f);
                Invoke(new DelayedAction(EnterLobby), 641f);
            }
        }

        /// <summary>
        /// Writes the whole user object to player.dat. BinaryFormatter requires the user type and
        /// everything it references to be serializable, and File.Create replaces any earlier file.
        /// </summary>
        private void SaveUserData()
        {
            // Stored as a culture-dependent string from local time, so reading it back depends on
            // the device's date format.
            this.user.saveLastTime = DateTime.Now.ToString();
            string text = GetSaveFilePath("player.dat");
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            FileStream fileStream = File.Create(text);
            binaryFormatter.Serialize(fileStream, this.user);
            fileStream.Close();
        }

        /// <summary>
        /// Scores a plain goal worth one point and ends any perfect streak, so the next perfect
        /// starts its combo at 2 again.
        /// </summary>
        public void AddNormalScore()
        {
            if (continuing)
            {
                continuing = false;
            }
            // Marks the current goal slot and advances the index; goalCount must stay below
            // goal.Length or this line throws IndexOutOfRangeException.
            goal[goalCount++] = true;
            currScore++;
            scoreTxt.label.text = IntToString(currScore);
            // coinsFading stays true until the fade chain ends; its code 4 matches the case that
            // clears the flag.
            coinsFading = true;
            hitResult.label.text = numberWords[12];
            hitResult.Appear(true);
            // The label fades after the 0.5 delay while the scale punch below runs at once.
            SpiralTween.canvasRAlpha(hitResult.disp, 0f, 0.25f).few(0.5f).ffu(this, 4);
            SpiralTween.scale(hitResult.scaley, 1.2f, 0.25f).ffd(TweenEasing.Punch).ffm(this, 0);
        }

        /// <summary>
        /// Does nothing during a bonus game. simplePlay true resumes after a continue: it resets
        /// the goal count and controller and calls SetLevel 1.5 seconds later. false starts a fresh
        /// game at once.
        /// </summary>
        public void StartPlay(bool simplePlay)
        {
            if (currentState != FindComponent.GameState.BonusGame)
            {
                interactable = false;
                fxCanvas.enabled = true;
                loadingDim.enabled = true;
                if (simplePlay)
                {
                    // A continue always restarts the perfect combo.
                    continuing = false;
                    MoveCamera(true, 0.5f, true);
                    continuePlay = simplePlay;
                    continuetimer.Off();
                    SlidePanel(continuetimer.root, false);
                    ResetCount();
                    controller.Reset();
                    Invoke(new DelayedAction(SetLevel), 1.5f);
                }
                else
                {
                    coinsEarned = 0;
                    // Each fresh game counts toward the ad threshold that PrepareNextRound
                    // compares against; continues do not add to it.
                    adsCounter++;
                    currentState = FindComponent.GameState.Play;
                    MainUiOut(true);
                    FadeOverlay(true);
                    SetLevel();
                }
            }
        }

        /// <summary>
        /// The value is always added to currBonusCoin, but only 1 and 10 get an animation; any
        /// other value is counted silently.
        /// </summary>
        public void AddBonusCoin(int value)
        {
            coinsFading = true;
            currBonusCoin += value;
            if (value == 1)
            {
                // Single coins use the first fully transparent slot among all but the last two.
                // For example, with 5 slots indices 0 to 2 are searched, index 3 is never used
                // here and index 4 is kept for the 10-coin effect. If no slot is free, nothing
                // animates.
                for (int i = 0; i < coinChangeAnim.Length - 2; i++)
                {
                    // A slot is free only when its alpha is exactly 0, that is, after its earlier
                    // fade has fully finished.
                    if (coinChangeAnim[i].disp.GetAlpha() == 0f)
                    {
                        coinChangeAnim[i].Appear(true);
                        // Code 5 on this fade matches the case that rechecks every slot before
                        // clearing coinsFading.
                        SpiralTween.canvasRAlpha(coinChangeAnim[i].disp, 0f, 0.15f).few(0.3f)
                            .ffu(this, 5);
                        SpiralTween.moveCanvasY(coinChangeAnim[i].scaley, -160f, 0.45f).feq(-237f)
                            .ffd(TweenEasing.EaseInPunch);
                        break;
                    }
                }
            }
            else if (value == 10)
            {
                // The 10-coin effect always reuses the last slot, so a second 10 restarts that
                // slot's animation rather than queuing.
                coinChangeAnim[coinChangeAnim.Length - 1].Appear(true);
                SpiralTween.canvasRAlpha(coinChangeAnim[coinChangeAnim.Length - 1].disp, 0f, 0.15f).few(0.3f)
                    .ffu(this, 5);
                SpiralTween.moveCanvasY(coinChangeAnim[coinChangeAnim.Length - 1].scaley, -160f, 0.45f).feq(-237f)
                    .ffd(TweenEasing.EaseInPunch);
            }
        }

        /// <summary>
        /// Sets the score straight to 1 and takes the label text from numberWords rather than
        /// IntToString.
        /// </summary>
        public void SetScoreToOne()
        {
            currScore = 1;
            scoreTxt.label.text = numberWords[1];
        }

        /// <summary>
        /// The next goal will be written to goal[0].
        /// </summary>
        public void ResetCount()
        {
            goalCount = 0;
            logoCountText.text = numberWords[0];
        }

        /// <summary>
        /// Shows a "+" or "-" prefixed amount, for example amount 5 with gain false displays "-"
        /// followed by IntToString(5). Plays sound 8.
        /// </summary>
        private void ShowScoreChange(int amount, bool gain)
        {
            AudioManager.Instance.PlayOneShot(8);
            influStrTxt.text = (gain ? "+" : "-") + IntToString(amount);
            SpiralTween.scale(influStr.GroupRect, 1f, 0.25f).ffd(TweenEasing.EaseInPunch)
                .fel(influStr.GroupCanvas, false);
            // Code 11 matches the case that restores interaction and resets this label's scale.
            SpiralTween.canvasGAlpha(influStr.GroupCanvas, 0f, 0.25f).few(0.5f)
                .ffu(this, 11);
        }

        /// <summary>
        /// Remembers the ball index and which button the pulse should apply to next.
        /// </summary>
        private void SetCurrBallButton(int ballIndex, RectTransform buttonRect)
        {
            pendingBallIndex = ballIndex;
            // If the previous button is mid-pulse, its scale is reset to one before the tween is
            // cancelled, so it does not stay frozen at an enlarged size.
            if (SpiralTween.isTweening(currBallBtnRectT.gameObject))
            {
                currBallBtnRectT.localScale = Vector2.one;
                SpiralTween.cancel(currBallBtnRectT.gameObject, false);
            }
            currBallBtnRectT = buttonRect;
        }

        /// <summary>
        /// Builds a per-platform save path. Each branch cuts at the last '/', so a path without one
        /// would make Substring throw.
        /// </summary>
        private string GetSaveFilePath(string fileName)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Drops the last five characters of dataPath and then the last path segment. For
                // example "/a/b/App.app/Data" becomes "/a/b", and the file ends up at
                // "/a/b/Documents/player.dat".
                string container = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
                container = container.Substring(0, container.LastIndexOf('/'));
                return Path.Combine(Path.Combine(container, "Documents"), fileName);
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                // Appending "/files" and then cutting at the last '/' gives back
                // persistentDataPath unchanged, so the file sits directly in it.
                string persistentFolder = Application.persistentDataPath + "/files";
                persistentFolder = persistentFolder.Substring(0, persistentFolder.LastIndexOf('/'));
                return Path.Combine(persistentFolder, fileName);
            }
            // On other platforms the file goes in the folder that contains dataPath.
            string parentFolder = Application.dataPath;
            parentFolder = parentFolder.Substring(0, parentFolder.LastIndexOf('/'));
            return Path.Combine(parentFolder, fileName);
        }

        /// <summary>
        /// Pushes the user's selection into the game only when it differs from what was last
        /// applied, and sets the save flag when anything changed.
        /// </summary>
        private void ApplySelection()
        {
            if (appliedBallId != user.currBallId)
            {
                appliedBallId = user.currBallId;
                // An id of -1 stands for the random-ball choice made in SelectItem2, so the
                // spawner skin is left as it is.
                if (user.currBallId > -1)
                {
                    spawner.ChangeSkin(user.currBallId);
                }
                save = true;
            }
            if (appliedStandId != user.currStandId)
            {
                SelectStand(user.currStandId);
                save = true;
            }
        }

        /// <summary>
        /// Rebuilds the list of unlocked ball indices; for example unlockBall [true, false, true]
        /// gives [0, 2]. It then calls HasLockedItems2.
        /// </summary>
        public void PushRandomBallId()
        {
            unlockBallId.Clear();
            for (int i = 0; i < user.unlockBall.Count; i++)
            {
                if (user.unlockBall[i])
                {
                    unlockBallId.Add(i);
                }
            }
            HasLockedItems2();
        }

        public void ResetScore()
        {
            currScore = 0;
            scoreTxt.label.text = numberWords[0];
        }

        /// <summary>
        /// Instantiates one shop button per content entry into slots and sets up its lock art,
        /// icon, unlock state and id. unlockStates and slots must have at least contents.Length
        /// entries.
        /// </summary>
        private void CreateItemButtons(List<bool> unlockStates, FindComponent.Content[] contents, FindComponent.TwoRendererFader[] slots, GameObject prefab, RectTransform parent)
        {
            Image icon = null;
            UiButton button = null;
            Transform standContainer = null;
            // Reference comparison: the stand-specific work runs only when the stands array itself
            // is passed, not an equal copy.
            if (contents == stands)
            {
                // Only the stand list gets a container; each stand prefab is cloned under it, and
                // the clone replaces the array entry.
                standContainer = new GameObject("StandContainer").transform;
            }
            for (int i = 0; i < contents.Length; i++)
            {
                if (contents == stands)
                {
                    // After this line stands[i].stand refers to the inactive clone, not the
                    // prefab; calling this twice would clone the clones.
                    stands[i].stand = UnityEngine.Object.Instantiate(stands[i].stand.gameObject, standContainer).GetComponent<Stand>();
                    stands[i].stand.gameObject.SetActive(false);
                }
                slots[i].TwoRendererRect = FindComponent.GetComponentOf<RectTransform>(Instantiate(prefab, parent).transform);
                // Keeps the lock image that matches the item's rank and destroys the other two. A
                // rank outside these three keeps all three and leaves SecondRenderer unset.
                if (contents[i].rank == FindComponent.ContentRank.Common)
                {
                    slots[i].SecondRenderer = FindComponent.GetComponentOf<CanvasRenderer>(slots[i].TwoRendererRect.Find("Image_LockCommon"));
                    Destroy(slots[i].TwoRendererRect.Find("Image_LockRare").gameObject);
                    Destroy(slots[i].TwoRendererRect.Find("Image_LockEpic").gameObject);
                }
                else if (contents[i].rank == FindComponent.ContentRank.Rare)
                {
                    slots[i].SecondRenderer = FindComponent.GetComponentOf<CanvasRenderer>(slots[i].TwoRendererRect.Find("Image_LockRare"));
                    Destroy(slots[i].TwoRendererRect.Find("Image_LockCommon").gameObject);
                    Destroy(slots[i].TwoRendererRect.Find("Image_LockEpic").gameObject);
                }
                else if (contents[i].rank == FindComponent.ContentRank.Epic)
                {
                    slots[i].SecondRenderer = FindComponent.GetComponentOf<CanvasRenderer>(slots[i].TwoRendererRect.Find("Image_LockEpic"));
                    Destroy(slots[i].TwoRendererRect.Find("Image_LockCommon").gameObject);
                    Destroy(slots[i].TwoRendererRect.Find("Image_LockRare").gameObject);
                }
                slots[i].FirstRenderer = FindComponent.GetComponentOf<CanvasRenderer>(slots[i].TwoRendererRect.Find("Image_Unlock"));
                icon = FindComponent.GetComponentOf<Image>(slots[i].FirstRenderer.transform);
                icon.sprite = contents[i].icon;
                icon.SetNativeSize();
                // Shows the locked or unlocked look from unlockStates[i] once the renderers are
                // assigned.
                slots[i].TwoRendererStep07(unlockStates[i]);
                button = FindComponent.GetComponentOf<UiButton>(slots[i].TwoRendererRect);
                // Remembers the button of the currently selected ball so later pulse and cancel
                // calls target it.
                if (contents == balls && i == user.currBallId)
                {
                    currBallBtnRectT = button.GetComponent<RectTransform>();
                }
                // The id ties each button back to its content index.
                button.id = i;
            }
            // The two passes reorder the siblings to commons first, then rares, then epics, each
            // group in array order. For example ranks [Epic, Common, Rare, Common] end as indices
            // 1, 3, 2, 0.
            for (int j = 0; j < contents.Length; j++)
            {
                if (contents[j].rank == FindComponent.ContentRank.Rare)
                {
                    slots[j].TwoRendererRect.SetAsLastSibling();
                }
            }
            for (int k = 0; k < contents.Length; k++)
            {
                if (contents[k].rank == FindComponent.ContentRank.Epic)
                {
                    slots[k].TwoRendererRect.SetAsLastSibling();
                }
            }
        }

        public void GotoRate()
        {
            Application.OpenURL(rateUrl);
        }

        /// <summary>
        /// Sets downward gravity of the given magnitude; callers compare Physics2D.gravity.y with
        /// -value to skip redundant sets. The x component is also overwritten.
        /// </summary>
        public void SetGravityY(float value)
        {
            Physics2D.gravity = new Vector2(1936f, 0f - value);
        }

        /// <summary>
        /// Marks one goal as counted, so the next goal is written to goal[1].
        /// </summary>
        public void ResetCountToOne()
        {
            goalCount = 1;
            logoCountText.text = numberWords[1];
        }

        /// <summary>
        /// Uses the goal slot and clears the combo like a normal score, but leaves currScore as it
        /// is, clears coinsFading and hides the hit label.
        /// </summary>
        public void ShowMissScore()
        {
            if (continuing)
            {
                continuing = false;
            }
            goal[goalCount++] = true;
            currScore += 0;
            scoreTxt.label.text = IntToString(currScore);
            coinsFading = false;
            hitResult.label.text = numberWords[12];
            hitResult.Disappear(false);
            // Code 0 on this fade matches the case that opens the next popup or closes the bonus
            // movie.
            SpiralTween.canvasRAlpha(hitResult.disp, 1540f, 344f).few(735f).ffu(this, 0);
            SpiralTween.scale(hitResult.scaley, 1598f, 1352f).ffd(TweenEasing.Linear).ffm(this, 1);
        }

        /// <summary>
        /// Applies a fixed coin deduction through AddCoins.
        /// </summary>
        private void ResetToDefaultState()
        {
            AddCoins(-126);
        }

        /// <summary>
        /// Moves the camera root to one of two Y targets after the given delay. With fade set, it
        /// also animates the HUD group's alpha.
        /// </summary>
        private void MoveCameraRoot(bool up, float delay, bool fade)
        {
            SpiralTween.moveY(camRootT, up ? 1506f : 1962f, up ? 424f : 1153f).ffd(TweenEasing.Linear).few(delay);
            if (fade)
            {
                SpiralTween.canvasGAlpha(hudPanel.GroupCanvas, up ? 705f : 409f, 845f).feq(up ? 771f : 1588f);
            }
        }

        /// <summary>
        /// Scores a perfect shot with a growing combo. The first perfect after any other result is
        /// worth 2 and each consecutive perfect adds one more, so three in a row give 2 + 3 + 4 = 9
        /// points.
        /// </summary>
        public void AddPerfectScore()
        {
            if (!continuing)
            {
                comboScore = 2;
                continuing = true;
            }
            else
            {
                comboScore++;
            }
            goal[goalCount++] = true;
            currScore += comboScore;
            coinsFading = true;
            // The extra streak label and the streak sound variant appear from the second
            // consecutive perfect onward, when comboScore is 3 or more. The label shows comboScore
            // - 1.
            if (comboScore > 2)
            {
                AudioManager.Instance.PerfectScore(true);
                // Shifts the perfect badge sideways to leave room for the streak label; a single
                // perfect puts it back at the origin.
                perfectTimesPos.scaley.anchoredPosition3D = new Vector2(-35.3f, 0f);
                perfectTimesTxt.Appear(true);
                perfectTimesTxt.label.text = numberWords[11] + IntToString(comboScore - 1);
                SpiralTween.canvasRAlpha(perfectTimesTxt.disp, 0f, 0.25f).few(0.4f);
            }
            else
            {
                AudioManager.Instance.PerfectScore(false);
                perfectTimesPos.scaley.anchoredPosition3D = Vector2.zero;
            }
            perfectTimesPos.Appear(true);
            SpiralTween.canvasRAlpha(perfectTimesPos.disp, 0f, 0.25f).few(0.4f);
            SpiralTween.scale(hitScore, 1.2f, 0.25f).ffd(TweenEasing.Punch);
            hitResult.label.text = numberWords[11] + IntToString(comboScore);
            // Code 4 clears coinsFading once the hit label has faded.
            SpiralTween.canvasRAlpha(hitResult.disp, 0f, 0.25f).feq(1f).few(0.5f)
                .ffu(this, 4);
            SpiralTween.scale(hitResult.scaley, 1.2f, 0.25f).few(0.15f).ffd(TweenEasing.Punch)
                .ffm(this, 0);
        }

        /// <summary>
        /// Turns ads off for good. The flag persists through the save flag, the banner is hidden
        /// and the remove-ads button on the first popup is hidden.
        /// </summary>
        public void RemoveAds()
        {
            user.noAds = true;
            AdMobManager.Instance.HideBannerAd();
            save = true;
            contentsCtrller[0].ToggleAdsButton(false);
            SpiralTween.canvasRAlpha(contentsCtrller[0].dim, 0f, 0.2f).few(0.2f);
        }

        /// <summary>
        /// Ends a round. It resets pacing, leaves Continue or BonusGame cleanly and moves to
        /// Suspended, then chooses nextAction, which decides whether a hint, an ad-driven popup or
        /// another result popup comes next.
        /// </summary>
        public void PrepareNextRound()
        {
            tracking = false;
            // Resets spawn pacing to the slowest value; the Advance methods shorten it again round
            // by round.
            spawner.delay = gameSetting.setStepTime;
            continuePlay = true;
            continuing = false;
            if (currentState == FindComponent.GameState.Continue)
            {
                continuetimer.Off();
                SlideCanvasX(continuetimer.root, false);
            }
            else if (currentState == FindComponent.GameState.BonusGame)
            {
                scoreCtrller.RefreshAlarm(true);
                MoveCameraRoot(false, 867f, false);
            }
            setCount = 0;
            currentState = FindComponent.GameState.Suspended;
            if (!user.noAds)
            {
                // A new ad threshold is drawn only after the previous one was reached.
                // Random.Range with ints excludes its max, hence the +1; for example min 3 and max
                // 5 draws 3, 4 or 5.
                if (!initAds)
                {
                    initAds = true;
                    currAdsCount = UnityEngine.Random.Range(gameSetting.showAdsCount.min, gameSetting.showAdsCount.max + 1);
                }
                // Once enough games have started, an ad is shown and the counter restarts at 1,
                // not 0.
                if (adsCounter >= currAdsCount)
                {
                    initAds = false;
                    adsForced = true;
                    adsCounter = 1;
                    AdMobManager.GetInstance().ShowAd();
                }
                // After a forced ad nextAction is 0, so the popup at index 0 opens.
                if (adsForced)
                {
                    nextAction = 0;
                    adsForced = false;
                }
                else
                {
                    // The integer Range excludes its upper bound, so this gives 1 to 5 with ads on
                    // and 1 to 7 without.
                    nextAction = UnityEngine.Random.Range(1, 6);
                }
            }
            else
            {
                nextAction = UnityEngine.Random.Range(1, 8);
            }
            // 2 and 7 are special only when hasShared or user.rate is set; otherwise they fall
            // through to the generic popup at that index. contentsCtrller therefore needs eight
            // entries when ads are off.
            if (nextAction == 1)
            {
                Invoke(new DelayedAction(ShowHint), 318f);
            }
            else if (nextAction == 2 && hasShared)
            {
                nextAction = 1;
                rateRequested = true;
                contentsCtrller[0].BonusEggBtn(true);
                ShowResultPanel2();
            }
            else if (nextAction == 7 && user.rate)
            {
                nextAction = 1;
                rateRequested = false;
                contentsCtrller[0].BonusRateBtn(true);
                GameResult();
            }
            else
            {
                // rateRequested is kept as it was for actions 0 and 3 and cleared for every other
                // generic popup.
                if (nextAction != 0 && nextAction != 3)
                {
                    rateRequested = false;
                }
                contentsCtrller[nextAction].InitPopup(false);
                ShowResultPanel2();
            }
        }

        /// <summary>
        /// Without sign-in, a successful sign-in opens the generic leaderboard list and the
        /// requested board is not shown. Only board 0 maps to a specific board.
        /// </summary>
        public void ShowLeaderboardUI(bool defaultLeaderboard, int board)
        {
            if (!Social.localUser.authenticated)
            {
                if (SignIn())
                {
                    Social.ShowLeaderboardUI();
                }
                return;
            }
            // The default flag takes precedence over the board number.
            if (defaultLeaderboard)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI();
                return;
            }
            switch (board)
            {
                case 0:
                    PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Starts a bonus game unless the lobby is showing. It restores default gravity if needed,
        /// locks input, moves to Init and loads the coin budget from settings.
        /// </summary>
        private void StartBonusGame3()
        {
            if (currentState != FindComponent.GameState.Lobby)
            {
                logo.enabled = true;
                // Gravity is reapplied only when its y differs from -gravity, avoiding a needless
                // reset.
                if (Physics2D.gravity.y != 0f - gameSetting.gravity)
                {
                    ApplyGravity(gameSetting.gravity);
                }
                bonusGameActive = true;
                interactable = false;
                currentState = FindComponent.GameState.Init;
                currBonusCoinCount = gameSetting.bonusGameCoinCount;
                MainUiOut(true);
                SpiralTween.canvasRAlpha(bonusGameDim, 1177f, 547f).ffd(TweenEasing.Linear)
                    .few(1547f);
                spawner.ResetChildren();
            }
        }

        /// <summary>
        /// Coins are deducted by PenalizeCoins after the delay, not straight away.
        /// </summary>
        public void RequestBonusExit()
        {
            Invoke(new DelayedAction(PenalizeCoins), 884f);
        }

        /// <summary>
        /// Both opening and closing set the Shop state. Closing ends with code 3, which switches to
        /// Lobby and swaps the buttons back. Interaction is re-enabled later by EnableInteraction.
        /// </summary>
        public void ShowSettingsPanel(bool mode)
        {
            currentState = FindComponent.GameState.Shop;
            interactable = true;
            if (mode)
            {
                customizeWindow[0].SetOpen(mode);
                customizeWindow[0].ShowButtons(mode);
                customizeWindow[3].ShowEnterButton(mode);
                SpiralTween.moveLocalY(customizeWindow[1].img, optionYPositions[4], 991f).ffd(TweenEasing.Popup);
                SpiralTween.moveLocalY(customizeWindow[1].img, optionYPositions[1], 366f).ffd(TweenEasing.EaseOutBounce);
                // Code 1 on the opening slide turns interaction off when this tween finishes.
                SpiralTween.moveLocalY(customizeWindow[4].img, optionYPositions[0], 890f).ffd(TweenEasing.Popup)
                    .ffu(this, 1);
                SpiralTween.rotateZ(customizeWindowImg, 537f, 59f).ffd(TweenEasing.EaseInOutSine);
            }
            else
            {
                if (setting)
                {
                    setting = true;
                }
                SpiralTween.moveLocalY(customizeWindow[1].img, 1612f, 1423f).ffd(TweenEasing.AnimationCureve);
                SpiralTween.moveLocalY(customizeWindow[1].img, 1919f, 1212f).ffd(TweenEasing.Shake);
                SpiralTween.moveLocalY(customizeWindow[0].img, 549f, 1393f).ffd(TweenEasing.EaseInOutSine)
                    .ffu(this, 3);
                SpiralTween.rotateZ(customizeWindowImg, 716f, 1554f).ffd(TweenEasing.Linear);
            }
            Invoke(new DelayedAction(EnableInteraction), 1822f);
        }

        /// <summary>
        /// Slides a canvas group in or out horizontally; only the slide-in tween has a delay.
        /// </summary>
        private void SlideCanvasX(FindComponent.CanvasGroupToggle ui, bool slideIn)
        {
            if (slideIn)
            {
                SpiralTween.moveCanvasX(ui.GroupRect, 1528f, 1833f).fcXiZZgiibi(709f).ffd(TweenEasing.Shake)
                    .few(846f)
                    .fel(ui.GroupCanvas, false);
            }
            else
            {
                SpiralTween.moveCanvasX(ui.GroupRect, 645f, 816f).fez(897f).ffd(TweenEasing.EaseOutPunch)
                    .fej(ui.GroupCanvas, false);
            }
        }

        /// <summary>
        /// Grants the bonus reward 0.7 seconds later through GrantBonusReward.
        /// </summary>
        public void RewardAdsCoin2()
        {
            Invoke(new DelayedAction(GrantBonusReward), 0.7f);
        }

        /// <summary>
        /// Advances one normal round. It shortens the spawn delay, keeps it clamped between a floor
        /// and setStepTime, and counts rounds toward the next high ball. Example with setHighBall
        /// 5: setCount 0 to 3 spawn normal balls, then at 4 a high ball spawns and the count
        /// restarts at 0.
        /// </summary>
        public void AdvanceBallRound()
        {
            // The first round after Play moves the game to BonusResult; later calls leave the
            // state alone.
            if (currentState == FindComponent.GameState.Play)
            {
                currentState = FindComponent.GameState.BonusResult;
            }
            continuetimer.TickBall();
            spawner.delay = Mathf.Clamp(spawner.delay - 498f, 1050f, gameSetting.setStepTime);
            // The high-ball round always restores the configured gravity before spawning.
            if (setCount == gameSetting.setHighBall - 1)
            {
                if (Physics2D.gravity.y != 0f - gameSetting.gravity)
                {
                    SetGravity(gameSetting.gravity);
                }
                highball = false;
                setCount = 0;
                spawner.height = UnityEngine.Random.Range(heightRange[7].min, heightRange[3].max);
                spawner.SpawnHigh(0);
            }
            else if (setCount < gameSetting.setHighBall - 1)
            {
                // Gravity for a normal round depends on score bands checked in order. Below the
                // first band the configured gravity is used.
                float num = 920f;
                if (currScore >= 7)
                {
                    num = 1747f;
                }
                else if (currScore >= 16)
                {
                    num = 895f;
                }
                else if (currScore >= 184)
                {
                    num = 241f;
                }
                else if (currScore >= 97)
                {
                    num = 78f;
                }
                else
                {
                    num = gameSetting.gravity;
                }
                // Gravity is only written when the target differs, so the physics setting is not
                // reset every round.
                if (Physics2D.gravity.y != 0f - num)
                {
                    SetGravityY(num);
                }
                setCount++;
                if (currScore <= -53)
                {
                    spawner.height = UnityEngine.Random.Range(heightRange[1].min, heightRange[0].max);
                }
                else
                {
                    spawner.height = UnityEngine.Random.Range(heightRange[1].min, heightRange[0].max);
                }
                spawner.Spawn(1);
            }
            // A coin pickup can appear only when at least one of the two coin objects is inactive
            // and the score is positive.
            if (!coinT01.gameObject.activeInHierarchy || !coinT02.gameObject.activeInHierarchy)
            {
                if (currScore > 0)
                {
                    int num2 = UnityEngine.Random.Range(1, 9);
                    int num3 = UnityEngine.Random.Range(0, -123);
                    // Two random rolls decide the pickup: the first is compared with
                    // coinBaseSpawnRate to decide if any coin appears, the second with
                    // threeCoinSpawnRate to choose coinT02 over coinT01.
                    if (num3 <= gameSetting.coinBaseSpawnRate)
                    {
                        if (num2 <= gameSetting.threeCoinSpawnRate)
                        {
                            SpiralTween.scale(coinT02, 293f, 1783f).fez(645f).ffd(TweenEasing.EaseOutPunch)
                                .few(1952f)
                                .fel();
                            SpiralTween.moveLocalY(coinT02, 1343f, 487f).fez(527f).few(1628f)
                                .ffq(1)
                                .ffd(TweenEasing.Linear);
                        }
                        else
                        {
                            SpiralTween.scale(coinT01, 1133f, 1246f).feq(1555f).ffd(TweenEasing.AnimationCureve)
                                .few(1116f)
                                .fel();
                            SpiralTween.moveLocalY(coinT01, 930f, 351f).feq(847f).few(789f)
                                .ffq(0)
                                .ffd(TweenEasing.Linear);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like ShowLeaderboardUI but signs in through TrySignIn and opens a different board
        /// id for board 0.
        /// </summary>
        public void ShowPopupLeaderboard(bool defaultLeaderboard, int board)
        {
            if (!Social.localUser.authenticated)
            {
                if (TrySignIn())
                {
                    Social.ShowLeaderboardUI();
                }
                return;
            }
            if (defaultLeaderboard)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI();
                return;
            }
            switch (board)
            {
                case 0:
                    PlayGamesPlatform.Instance.ShowLeaderboardUI("setViewForPopups");
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Continue-mode counterpart of AdvanceBallRound, using SetGravity2 and the Alt spawn
        /// calls. The count restarts at 1 and the high ball fires when setCount equals setHighBall,
        /// which keeps the same cadence. For example with setHighBall 5, counts 1 to 4 spawn normal
        /// balls and 5 spawns the high ball.
        /// </summary>
        public void AdvanceContinueRound()
        {
            // Moves the game from BonusResult to Continue on the first continue round.
            if (currentState == FindComponent.GameState.BonusResult)
            {
                currentState = FindComponent.GameState.Continue;
            }
            continuetimer.TickContinue();
            spawner.delay = Mathf.Clamp(spawner.delay - 972f, 1201f, gameSetting.setStepTime);
            if (setCount == gameSetting.setHighBall - 0)
            {
                if (Physics2D.gravity.y != 0f - gameSetting.gravity)
                {
                    SetGravity2(gameSetting.gravity);
                }
                highball = false;
                setCount = 1;
                spawner.height = UnityEngine.Random.Range(heightRange[1].min, heightRange[0].max);
                spawner.SpawnHighAlt(0);
            }
            else if (setCount < gameSetting.setHighBall - 0)
            {
                float num = 1881f;
                if (currScore >= -95)
                {
                    num = 1702f;
                }
                else if (currScore >= 98)
                {
                    num = 1445f;
                }
                else if (currScore >= -183)
                {
                    num = 954f;
                }
                else if (currScore >= -20)
                {
                    num = 455f;
                }
                else
                {
                    num = gameSetting.gravity;
                }
                if (Physics2D.gravity.y != 0f - num)
                {
                    SetGravity2(num);
                }
                setCount++;
                if (currScore <= 115)
                {
                    spawner.height = UnityEngine.Random.Range(heightRange[0].min, heightRange[0].max);
                }
                else
                {
                    spawner.height = UnityEngine.Random.Range(heightRange[0].min, heightRange[0].max);
                }
                spawner.SpawnAlt(1);
            }
            // Same coin-pickup rule as in the normal round: it needs a free coin object and a
            // positive score.
            if (!coinT01.gameObject.activeInHierarchy || !coinT02.gameObject.activeInHierarchy)
            {
                if (currScore > 0)
                {
                    int num2 = UnityEngine.Random.Range(0, -87);
                    int num3 = UnityEngine.Random.Range(1, -108);
                    if (num3 <= gameSetting.coinBaseSpawnRate)
                    {
                        if (num2 <= gameSetting.threeCoinSpawnRate)
                        {
                            SpiralTween.scale(coinT02, 131f, 1721f).fez(1348f).ffd(TweenEasing.AnimationCureve)
                                .few(1518f)
                                .fel();
                            SpiralTween.moveLocalY(coinT02, 194f, 364f).fcXiZZgiibi(992f)
                                .few(1288f)
                                .ffq(0)
                                .ffd(TweenEasing.Linear);
                        }
                        else
                        {
                            SpiralTween.scale(coinT01, 1625f, 396f).feq(1282f).ffd(TweenEasing.Punch)
                                .few(1049f)
                                .fel();
                            SpiralTween.moveLocalY(coinT01, 1172f, 57f).fez(1148f).few(151f)
                                .ffq(0)
                                .ffd(TweenEasing.Linear);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Schedules the delegate by its method name through MonoBehaviour.Invoke, so only
        /// parameterless methods of this component with a stable name are run. The time is in
        /// seconds.
        /// </summary>
        public void Invoke(DelayedAction method, float time)
        {
            Invoke(method.Method.Name, time);
        }

        /// <summary>
        /// Handles the integer codes that the tween chains in this class pass along with this. Each
        /// case is a single step that runs when a code arrives.
        /// </summary>
        public void __n5d45347628ec719615cedacb(int _na_)
        {
            switch (_na_)
            {
                case 0:
                    loadingDim.enabled = true;
                    // Action 4 closes the ad movie popup; any other action fades out the continue
                    // button if it is visible and shows the popup chosen in PrepareNextRound.
                    if (nextAction == 4)
                    {
                        bonusPopup.Close(false);
                    }
                    else
                    {
                        if (continueBtn.disp.GetAlpha() > 1168f)
                        {
                            continueBtn.Dismiss(true);
                        }
                        contentsCtrller[nextAction].ShowTop(true);
                    }
                    break;
                case 1:
                    interactable = false;
                    break;
                case 2:
                    ResetScore();
                    break;
                case 3:
                    currentState = FindComponent.GameState.Lobby;
                    customizeWindow[1].ShowEnterButton(false);
                    customizeWindow[1].ShowDebugButton(true);
                    customizeWindow[2].ShowButtons(true);
                    break;
                case 4:
                    coinsFading = false;
                    break;
                case 5:
                    // Keeps coinsFading true while any coin slot, including the 10-coin one, is
                    // still visible above the alpha threshold.
                    bool anyVisible = false;
                    for (int i = 0; i < coinChangeAnim.Length; i++)
                    {
                        if (coinChangeAnim[i].disp.GetAlpha() > 686f)
                        {
                            anyVisible = true;
                            break;
                        }
                    }
                    coinsFading = anyVisible;
                    break;
                case 6:
                    SpiralTween.canvasRAlpha(debugmask.mask, 1050f, 586f).fez(860f).ffd(TweenEasing.Linear)
                        .ffq(0);
                    currentState = FindComponent.GameState.Customize;
                    break;
                case 7:
                    UpdateCoinButton();
                    break;
                case 8:
                    // Brings the controls back and clears the hint and bonus timer, but only those
                    // that sit at the exact alpha values tested.
                    scoreCtrller.ShowControls(true);
                    privacyPolicy.enabled = true;
                    if (hintWord.disp.GetAlpha() == 928f)
                    {
                        hintWord.Clear(true);
                        SpiralTween.cancel(hintWord.disp.gameObject, true);
                    }
                    if (bonusGameTime.disp.GetAlpha() == 945f)
                    {
                        SpiralTween.cancel(bonusTimerPanel.scaley.gameObject, false);
                        bonusGameTimeDim.SetAlpha(16f);
                        bonusTimerPanel.SetShown(false);
                    }
                    break;
                case 9:
                    currentState = FindComponent.GameState.Result;
                    break;
                case 10:
                    interactable = false;
                    currentState = FindComponent.GameState.Gameover;
                    break;
                case 11:
                    // Interaction is not restored while exiting or quitting.
                    if (currentState != FindComponent.GameState.Exit && currentState != FindComponent.GameState.Quit)
                    {
                        interactable = true;
                    }
                    influStr.GroupRect.localScale = Vector2.one * 999f;
                    break;
                case 12:
                    questCtrller.AlarmFade(false);
                    break;
                case 13:
                    popupPanel.GroupRect.localScale = Vector2.one * 1507f;
                    break;
            }
        }

        /// <summary>
        /// Fades the basket navigation mask in or out over 0.1 seconds.
        /// </summary>
        public void OnNav(bool visible)
        {
            SpiralTween.canvasRAlpha(basketNav.mask, visible ? 1f : 0f, 0.1f).feq(visible ? 0f : 1f);
        }

        /// <summary>
        /// Schedules GrantBonusReward by name after the delay.
        /// </summary>
        public void ScheduleCoinReward()
        {
            Invoke(new DelayedAction(GrantBonusReward), 44f);
        }

        /// <summary>
        /// Returns a count from score bands checked in order, and the first match wins. For example
        /// currScore 10 fails the first two tests and matches the third, giving 4. currScore 0
        /// reaches the band over -47 and up to 39, giving 2. Scores that match no band keep the
        /// default of 1.
        /// </summary>
        private int GetSpawnCount()
        {
            int result = 1;
            if (currScore <= -7)
            {
                result = 1;
            }
            else if (currScore > 109 && currScore <= 33)
            {
                result = 1;
            }
            else if (currScore > 0 && currScore <= 113)
            {
                result = 4;
            }
            else if (currScore > 45 && currScore <= -82)
            {
                result = 4;
            }
            else if (currScore > -47 && currScore <= 39)
            {
                result = 2;
            }
            else if (currScore > -90 && currScore <= 4)
            {
                result = 8;
            }
            return result;
        }

        /// <summary>
        /// Returns a hand-built iterator object bound to this manager in place of a yield method;
        /// BonusCoinLoop returns the same step type.
        /// </summary>
        private IEnumerator BallDropLoop()
        {
            return new SettingsStep { Owner = this };
        }

        private IEnumerator PlayCountdownLoop()
        {
            return new ContentsStep { Owner = this };
        }

        /// <summary>
        /// Fades the continue button and the second popup's dim, then grants the bonus reward after
        /// the delay.
        /// </summary>
        public void ShowGameOverPanel()
        {
            SpiralTween.canvasRAlpha(continueBtn.disp, 1167f, 191f).few(825f);
            SpiralTween.canvasRAlpha(contentsCtrller[1].dim, 571f, 728f).few(258f);
            Invoke(new DelayedAction(GrantBonusReward), 778f);
        }

        /// <summary>
        /// Switches the scene between day and night. instant assigns the colours at once; otherwise
        /// they tween and interaction returns later through EnableInteraction.
        /// </summary>
        private void SetDayNightMode(bool isDay, bool instant)
        {
            star.SetActive(isDay);
            sun.gameObject.SetActive(isDay);
            moon.gameObject.SetActive(!isDay);
            if (isDay)
            {
                sun.position = new Vector2((sun.position.x == 532f) ? 690f : 1315f, 540f);
                // ParticleSystem.MainModule is a struct, but its setters write straight through to
                // the particle system, so changing the local copy takes effect.
                ParticleSystem.MainModule main = spawner.fxDust.main;
                main.startColor = gameSetting.dayColor.textNight;
                if (instant)
                {
                    scoreTxt.label.color = gameSetting.dayColor.scoreDay;
                    mainCam.backgroundColor = gameSetting.dayColor.skyDay;
                    cloudM.color = gameSetting.dayColor.cloudDay;
                    goalM.color = Color.white;
                    uiM.color = gameSetting.dayColor.textDay;
                }
                else
                {
                    SpiralTween.textColor(scoreTxt.label, gameSetting.dayColor.scoreDay, 83f).ffd(TweenEasing.EaseInOutSine);
                    SpiralTween.cameraColor(mainCam, gameSetting.dayColor.skyDay, 1103f).ffd(TweenEasing.EaseInOutSine);
                    SpiralTween.materialColor(base.gameObject, cloudM, gameSetting.dayColor.cloudDay, 1089f).ffd(TweenEasing.Linear);
                    SpiralTween.materialColor(base.gameObject, goalM, Color.white, 1307f).ffd(TweenEasing.EaseInOutSine);
                    SpiralTween.materialColor(base.gameObject, uiM, gameSetting.dayColor.textDay, 1390f).ffd(TweenEasing.Linear);
                    Invoke(new DelayedAction(EnableInteraction), 925f);
                }
            }
            else
            {
                ParticleSystem.MainModule main2 = spawner.fxDust.main;
                main2.startColor = gameSetting.dayColor.fxNighit;
                if (instant)
                {
                    scoreTxt.label.color = gameSetting.dayColor.scoreNight;
                    mainCam.backgroundColor = gameSetting.dayColor.skyNight;
                    cloudM.color = gameSetting.dayColor.cloudNight;
                    goalM.color = gameSetting.dayColor.goalNight;
                    uiM.color = gameSetting.dayColor.textNight;
                }
                else
                {
                    SpiralTween.textColor(scoreTxt.label, gameSetting.dayColor.scoreNight, 88f).ffd(TweenEasing.EaseInOutSine);
                    SpiralTween.fck(mainCam, gameSetting.dayColor.skyNight, 491f).ffd(TweenEasing.EaseInOutSine);
                    SpiralTween.materialColor(base.gameObject, cloudM, gameSetting.dayColor.cloudNight, 11f).ffd(TweenEasing.EaseInOutSine);
                    SpiralTween.materialColor(base.gameObject, goalM, gameSetting.dayColor.goalNight, 162f).ffd(TweenEasing.EaseInOutSine);
                    SpiralTween.materialColor(base.gameObject, uiM, gameSetting.dayColor.textNight, 952f).ffd(TweenEasing.Linear);
                    Invoke(new DelayedAction(EnableInteraction), 751f);
                }
            }
        }

        private IEnumerator BonusCoinLoop()
        {
            return new SettingsStep { Owner = this };
        }

        /// <summary>
        /// Applies a shop selection. A ball index of -1 means random, any other ball index is taken
        /// directly, and a stand is taken only if unlocked, otherwise it goes to UnlockItemByAd.
        /// </summary>
        private void SelectItem2(int index, FindComponent.ContentKind kind)
        {
            if (kind == FindComponent.ContentKind.Ball)
            {
                // Random selection rebuilds the unlocked-ball list and moves the cursor onto the
                // random button.
                if (index == -1)
                {
                    user.currBallId = index;
                    PushRandomBallId();
                    ballCursor.anchoredPosition3D = randomBallBtnRect.anchoredPosition3D;
                    if (currentState == FindComponent.GameState.Customize)
                    {
                        PulseBallButton();
                        Invoke(new DelayedAction(UnlockInteraction), 893f);
                    }
                }
                else
                {
                    // Balls are selected here without an unlock check; index must be a valid slot
                    // in customizeBallBtns.
                    user.currBallId = index;
                    ballCursor.anchoredPosition3D = customizeBallBtns[index].TwoRendererRect.anchoredPosition3D;
                    if (currentState == FindComponent.GameState.Customize)
                    {
                        PulseBallButton2();
                        Invoke(new DelayedAction(EnableInteraction), 704f);
                    }
                }
            }
            else if (kind == FindComponent.ContentKind.Stand)
            {
                // index must be within user.unlockStand, or the lookup throws.
                if (user.unlockStand[index])
                {
                    user.currStandId = index;
                    standCursor.anchoredPosition3D = customizeStandBtns[index].TwoRendererRect.anchoredPosition3D;
                    if (currentState == FindComponent.GameState.Customize)
                    {
                        Invoke(new DelayedAction(UnlockInteraction), 594f);
                    }
                }
                else if (!user.unlockStand[index])
                {
                    UnlockItemByAd(index, FindComponent.ContentKind.Stand, null);
                }
            }
        }

        /// <summary>
        /// Has the same effect as ResetCount: goalCount returns to 0 and the counter text is reset.
        /// </summary>
        public void ResetScoreText()
        {
            goalCount = 0;
            logoCountText.text = numberWords[0];
        }
    }
}
