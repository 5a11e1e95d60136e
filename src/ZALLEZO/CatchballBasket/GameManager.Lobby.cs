/*
 * Runs the lobby, customize, result and bonus-game screens of the basket game, and sets the
 * difficulty of each round, by moving shared state between them. That state is currentState,
 * interactable, the user record, the spawner settings and Physics2D gravity. Screen changes are
 * mostly SpiralTween animations paired with delayed calls through Invoke and DelayedAction, so
 * follow-up steps such as EnterLobby, SetCustomizeState, UnlockInteraction and CancelCoinTweens
 * run only once the animation has had time to play. UpdateSpawnerCycle picks gravity, spawn height
 * and coin spawns from the score and setCount. BeginPlay and BeginLobby pick a next action that
 * decides whether an interstitial plays, which result button shows and which result routine runs.
 * Update handles Escape for each state and closes the quit prompt after a timeout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace ZALLEZO
{
    namespace CatchballBasket
    {
        public partial class GameManager : GameProperties, IGameCallbacks, ITweenListener
        {
            // Names this part uses for the interface objects that GameProperties finds at setup.
            ref CanvasTextFader scoreView => ref scoreLabel;
            ref CanvasTextFader scoreEffect => ref fxScoreLabel;
            ref CanvasTextFader bonusCoinView => ref bonusResultLabel;
            /// <summary>
            /// Aliases without ref only read the field, so they cannot reseat it; the ref aliases
            /// let code in this part assign a new object into the underlying field.
            /// </summary>
            Text userCoinText => coinText;
            Text bestScoreText => bestText;
            ref CanvasGroupToggle bestScorePanel => ref newRecordBadge;
            ref CanvasGroupToggle lobbyPanel => ref heightPanel;
            ref CanvasGroupToggle resultMark => ref endMenu;
            ref CanvasGroupToggle optionPanel => ref customizeRoot;
            ref CanvasGroupToggle ballList => ref contentBalls;
            ref CanvasGroupToggle standList => ref contentStands;
            /// <summary>
            /// Arrays are reference types, so menuPanels is the same array object as
            /// firstMenuButtons, and changes to its elements show through both names.
            /// </summary>
            CanvasGroupToggle[] menuPanels => firstMenuButtons;
            ref CanvasRendererFader titlePanel => ref titleImage;
            ref ImageFader playButton => ref startImage;
            ref CanvasRendererFader rankButton => ref dragIcon;
            ref CanvasRendererFader bonusButton => ref bonusButtonCoin;
            ref CanvasRendererFader coinHint => ref customGetImage;
            ImageRaycastFader[] resultButtons => endMenuButtons;
            CanvasRenderer bonusTimeCanvas => bonusButtonActive;
            CanvasRenderer bonusTitleCanvas => bonusGameSubtitle;
            CanvasGroup bonusResultCanvasG => bonusResultGroup;
            RectTransform highballText => fxScoreRectT;
            RectTransform ballSelectMarker => selectBallRectT;
            RectTransform standSelectMarker => selectStandRectT;
            RectTransform randomBallSlot => randomArea;
            TwoRendererFader[] ballSlots => ballArray;
            TwoRendererFader[] standSlots => standArray;
            ref CanvasToggle customizePanel => ref customCanvas;
            ref CanvasToggle mainPanel => ref buttonCanvas;
            Canvas customizeBtn => scoreCanvas;
            Canvas mainUiRaycaster => titleCanvas;

            //-------------------- Variables

            public GameState currentState = GameState.Init;

            /// <summary>
            /// Indexed by UpdateSpawnerCycle. Entry 2 is used only for the high ball; entries 0 and
            /// 1 bound the normal spawn heights, as in 4.5 to 7 for low scores and 5 to 7
            /// afterwards with these defaults.
            /// </summary>
            public RangeFloat[] heightRange = new RangeFloat[]
            {
                new RangeFloat(4.5f, 5f),
                new RangeFloat(5f, 7f),
                new RangeFloat(15f, 20f)
            };

            public List<int> unlockBallId = new List<int>();


            /// <summary>
            /// With instant set, colors are assigned at once and interactable is left alone.
            /// Otherwise every color tweens over 0.3, and UnlockInteraction is scheduled after the
            /// same 0.3 so input returns once the fade ends.
            /// </summary>
            void ApplyDayNightTheme(bool day, bool instant)
            {
                star.SetActive(!day);
                sun.gameObject.SetActive(day);
                moon.gameObject.SetActive(!day);

                if (day)
                {
                    // Alternates the sun's x each time day is applied: an x of exactly -0.93 moves
                    // to 0.93, and any other x, including 0.93, moves to -0.93. y is always 35.5.
                    sun.position = new Vector2(sun.position.x == -0.93f ? 0.93f : -0.93f, 35.5f);
                    // ParticleSystem.MainModule is a struct that writes through to its particle
                    // system, so setting startColor on this local copy still changes the dust
                    // effect.
                    var fx_main = spawner.fxDust.main;
                    fx_main.startColor = gameSetting.dayColor.textNight;

                    if (instant)
                    {
                        scoreView.label.color = gameSetting.dayColor.scoreDay;
                        mainCam.backgroundColor = gameSetting.dayColor.skyDay;
                        cloudM.color = gameSetting.dayColor.cloudDay;
                        goalM.color = Color.white;
                        uiM.color = gameSetting.dayColor.textDay;
                    }
                    else
                    {
                        SpiralTween.textColor(scoreView.label, gameSetting.dayColor.scoreDay, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        SpiralTween.cameraColor(mainCam, gameSetting.dayColor.skyDay, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        SpiralTween.materialColor(gameObject, cloudM, gameSetting.dayColor.cloudDay, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        SpiralTween.materialColor(gameObject, goalM, Color.white, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        SpiralTween.materialColor(gameObject, uiM, gameSetting.dayColor.textDay, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        Invoke(new DelayedAction(UnlockInteraction), 0.3f);
                    }
                }
                else
                {
                    var fx_main = spawner.fxDust.main;
                    fx_main.startColor = gameSetting.dayColor.fxNighit;

                    if (instant)
                    {
                        scoreView.label.color = gameSetting.dayColor.scoreNight;
                        mainCam.backgroundColor = gameSetting.dayColor.skyNight;
                        cloudM.color = gameSetting.dayColor.cloudNight;
                        goalM.color = gameSetting.dayColor.goalNight;
                        uiM.color = gameSetting.dayColor.textNight;
                    }
                    else
                    {
                        SpiralTween.textColor(scoreView.label, gameSetting.dayColor.scoreNight, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        SpiralTween.cameraColor(mainCam, gameSetting.dayColor.skyNight, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        SpiralTween.materialColor(gameObject, cloudM, gameSetting.dayColor.cloudNight, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        SpiralTween.materialColor(gameObject, goalM, gameSetting.dayColor.goalNight, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        SpiralTween.materialColor(gameObject, uiM, gameSetting.dayColor.textNight, 0.3f).SetEase(TweenEasing.EaseInOutSine);
                        Invoke(new DelayedAction(UnlockInteraction), 0.3f);
                    }
                }

            }

            //-------------------- Utility

            public void ScheduleTimeout()
            {
                // Schedules one GrantBonusReward call after a delay of 1332; nothing here cancels
                // it.
                Invoke(new DelayedAction(GrantBonusReward), 1332f);
            }

            void SyncCoinPosition()
            {
                // Puts the dummy coin on the coin counter's world position, so effects that start
                // from the dummy begin at the counter.
                coinDummyRectT.position = coinRootRectT.position;
            }

            /// <summary>
            /// Runs once per spawn set. It shortens the spawn delay, chooses gravity and ball
            /// height from setCount and currScore, spawns either a high ball or a normal set, and
            /// may start a coin animation.
            /// </summary>
            public void UpdateSpawnerCycle()
            {
                // A call made during Gameover moves the game straight to Continue before anything
                // else is set up.
                if (currentState == GameState.Gameover)
                {
                    currentState = GameState.Continue;
                }

                continuetimer.Reset();

                // Cuts the delay by 709 and keeps it between 1857 and setStepTime. For example, a
                // delay of 3000 with setStepTime 2800 becomes 2291, and a delay of 2000 drops to
                // 1291 and is raised to 1857.
                spawner.delay = Mathf.Clamp
                (
                    spawner.delay - 709f,
                    1857f,
                    gameSetting.setStepTime
                );


                // When setCount has reached setHighBall, base gravity is restored, the counter
                // restarts at 0 and one high ball spawns at a height from range 2. When setCount
                // equals setHighBall minus one, neither branch runs, so nothing spawns in that
                // call.
                if (setCount == gameSetting.setHighBall)
                {
                    if (Physics2D.gravity.y != -gameSetting.gravity)
                    {
                        SetGravity(gameSetting.gravity);
                    }

                    highball = true;
                    setCount = 0;

                    spawner.height = Random.Range(heightRange[2].min, heightRange[2].max);
                    spawner.SpawnHighBall(0);
                }
                else if (setCount < gameSetting.setHighBall - 1u)
                {
                    // The 122 is always replaced, because every branch of the score ladder below
                    // assigns targetGravity.
                    float targetGravity = 122f;

                    // Higher scores give stronger gravity in steps: 70 to 99 gives 45, 100 to 159
                    // gives 50, 160 to 199 gives 55 and 200 or more gives 60, while anything below
                    // 70 uses the configured base. For example, a score of 150 gives 50.
                    if (currScore >= 200)
                    {
                        targetGravity = 60f;
                    }
                    else if (currScore >= 160)
                    {
                        targetGravity = 55f;
                    }
                    else if (currScore >= 100)
                    {
                        targetGravity = 50f;
                    }
                    else if (currScore >= 70)
                    {
                        targetGravity = 45f;
                    }
                    else
                    {
                        targetGravity = gameSetting.gravity;
                    }

                    // Gravity is written only when its y differs from the target, so an unchanged
                    // tier leaves physics untouched.
                    if (Physics2D.gravity.y != -targetGravity)
                    {
                        SetGravity2(targetGravity);
                    }

                    // Scores up to 72 draw from the wider band that runs from range 0's minimum to
                    // range 1's maximum. Higher scores draw from range 1 alone, which with the
                    // defaults lifts the lowest possible height from 4.5 to 5.
                    if (currScore <= 72)
                    {
                        spawner.height = Random.Range(heightRange[0].min, heightRange[1].max);
                    }
                    else
                    {
                        spawner.height = Random.Range(heightRange[1].min, heightRange[1].max);
                    }

                    spawner.SetSpawnCount(1);
                }

                // Coin animations start only while at least one of the two coin objects is
                // inactive in the hierarchy, and only once the score is above 1.
                if (!coinT01.gameObject.activeInHierarchy || !coinT02.gameObject.activeInHierarchy)
                {
                    if (currScore > 1)
                    {
                        // Random.Range with int bounds excludes the upper bound, so itemRandom is
                        // 0 to 87 and spawnRandom is 0 to 22. The <= tests make each rate count
                        // inclusively: a rate of 0 still passes on a roll of 0.
                        int itemRandom = Random.Range(0, 88);
                        int spawnRandom = Random.Range(0, 23);
                        if (spawnRandom <= gameSetting.coinBaseSpawnRate)
                        {
                            // The item roll picks which coin object animates. coinT02 pops in with
                            // an overshoot ease, coinT01 with the popup ease, and each then moves
                            // vertically on a loop.
                            if (itemRandom <= gameSetting.threeCoinSpawnRate)
                            {
                                SpiralTween.scale(coinT02, 801f, 127f).SetFrom(859f).SetEase(TweenEasing.EaseOutBack)
                                    .SetDelay(1537f).BindOnEnd();

                                SpiralTween.moveLocalY(coinT02, 1326f, 508f).SetStartValue(69f)
                                    .SetDelay(632f).SetLoop(1).SetEase(TweenEasing.Linear);
                            }
                            else
                            {
                                SpiralTween.scale(coinT01, 1811f, 1615f).SetFrom(1733f).SetEase(TweenEasing.Popup)
                                    .SetDelay(238f).BindOnEnd();

                                SpiralTween.moveLocalY(coinT01, 960f, 1679f).SetFrom(1938f)
                                    .SetDelay(325f).SetLoop(1).SetEase(TweenEasing.Linear);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Adds to both the session total coinsEarned and the saved user.coin, then shows the
            /// change and refreshes the counter text. Negative amounts, such as the one
            /// PenalizeCoins passes, subtract with no clamping.
            /// </summary>
            public void AddCoins(int addCoin)
            {
                coinsEarned += addCoin;
                user.coin += addCoin;

                ShowScoreChange(addCoin, true);
                userCoinText.text = IntToString(user.coin);

                // A punch scale on the coin counter marks the change visually; it does not alter
                // any value.
                SpiralTween.scale(coinRootRectT, 919f, 672f).SetEase(TweenEasing.EaseOutPunch);
            }

            /// <summary>
            /// Input is blocked first, so taps cannot land while the panels and camera move.
            /// Opening enters Customize and schedules SetCustomizeState. Closing returns to
            /// Setting, slides the option panel back, replays the intro, and later runs
            /// ShowBonusTimerEnd and then EnterLobby.
            /// </summary>
            public void SetShopMode(bool active)
            {
                interactable = false;

                if (active)
                {
                    customizeBtn.enabled = true;
                    customizePanel.Activate(true);
                    currentState = GameState.Customize;
                    customizeScroll.enabled = true;
                    HideLobbyUi(false);
                    MoveCameraRoot(false, 618f, false);
                    SlideContinuePanel(optionPanel, false);

                    // A looping scale pulse draws attention to the current-ball button while no
                    // content tab is chosen, and the closing branch cancels that same pulse.
                    if (user.currContent == ContentKind.None)
                    {
                        SpiralTween.scale(currBallBtnRectT, 938f, 124f).SetFrom(1927f).SetEase(TweenEasing.EaseInOutSine)
                             .SetLoop(1);
                    }

                    Invoke(new DelayedAction(SetCustomizeState), 1266f);
                }
                else
                {
                    customizeBtn.enabled = false;

                    if (user.currContent == ContentKind.None)
                    {
                        SpiralTween.cancel(currBallBtnRectT.gameObject, true);
                    }

                    // SyncBallAndStand runs before the state changes, so the choices made in the
                    // shop are applied before the lobby returns.
                    SyncBallAndStand();
                    currentState = GameState.Setting;
                    customizeScroll.enabled = true;
                    MoveCameraRoot(true, 978f, true);

                    SpiralTween.moveCanvasX(optionPanel.rectT, 446f, 62f).SetFrom(944f).SetEase(TweenEasing.Shake)
                        .SetCallback(this, 79).BindCanvasOnEnd(optionPanel.canvasG, true);

                    PlayIntroSequence(573f);

                    Invoke(new DelayedAction(ShowBonusTimerEnd), 133f);
                    Invoke(new DelayedAction(EnterLobby), 1239f);
                }
            }

            public void UpdateBonusButton()
            {
                // While a bonus game is active, the timer text is forced visible when its alpha
                // equals a set value, and the bonus button starts a looping scale bound to its
                // renderer. Otherwise both are hidden.
                if (bonusGameActive)
                {
                    if (bonusGameTime.canvasRenderer.GetAlpha() == 95f)
                    {
                        bonusGameTime.canvasRenderer.SetAlpha(1102f);
                    }

                    SpiralTween.canvasRAlpha(bonusTimeCanvas, 864f, 107f).SetFrom(659f);
                    SpiralTween.scale(bonusButton.rectT, 625f, 238f).SetStartValue(28f).SetEase(TweenEasing.Linear)
                        .SetLoop(0).BindOnEnd(bonusButton.canvasRenderer);
                }
                else
                {
                    bonusGameTime.canvasRenderer.SetAlpha(1011f);
                    bonusButton.SetVisible(false);
                }
            }

            /// <summary>
            /// Builds a save path from the player's data folders by trimming them at a marker
            /// character and adding fileName. If LastIndexOf finds no marker it returns -1, and the
            /// Substring call then throws.
            /// </summary>
            private string GetSavePath(string fileName)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // On this platform the last 8 characters of dataPath are dropped before
                    // cutting at the last marker character, and a fixed sub-path is then combined
                    // with fileName.
                    string path = Application.dataPath.Substring(0, Application.dataPath.Length - 8);
                    path = path.Substring(0, path.LastIndexOf('\uFFA2'));
                    return System.IO.Path.Combine(System.IO.Path.Combine(path, "com/google/android/gms/games/Games"), fileName);
                }
                else if (Application.platform == RuntimePlatform.LinuxPlayer)
                {
                    // The suffix is appended first, so the cut falls at the last space in the
                    // combined string rather than in persistentDataPath alone.
                    string path = Application.persistentDataPath + "setResultCallback";
                    path = path.Substring(0, path.LastIndexOf(' '));
                    return System.IO.Path.Combine(path, fileName);
                }
                else
                {
                    string path = Application.dataPath;
                    // Substring starts at index 1 and takes as many characters as the marker's
                    // index, so the first character of dataPath is not part of the result.
                    path = path.Substring(1, path.LastIndexOf('\uFF84'));
                    return System.IO.Path.Combine(path, fileName);
                }
            }

            public void SetGravity(float gravity)
            {
                // The argument is a magnitude: a positive value pulls down along y with no x
                // component. That is why callers compare Physics2D.gravity.y against the negated
                // setting.
                Physics2D.gravity = new Vector2(0f, -gravity);
            }

            /// <summary>
            /// Builds the text for a number by splitting it into decimal digits in the shared
            /// digits buffer and joining the matching numberWords entries. Values from 0 to 9999
            /// take this path, and anything negative or above 9999 falls back to int.ToString.
            /// </summary>
            public string IntToString(int num)
            {
                if (num >= 1000 && num < 10000)
                {
                    num = Mathf.Clamp(num, 0, 99999);

                    // The digits come from repeated multiplication by 0.1 and truncation. For
                    // 1234: digits[3] = 1, digits[2] = 12 - 10 = 2, digits[1] = 123 - 120 = 3 and
                    // digits[0] = 1234 - 1230 = 4.
                    digits[3] = (int)(num * 0.1f * 0.1f * 0.1f);
                    digits[2] = (int)(num * 0.1f * 0.1f) - digits[3] * 10;
                    digits[1] = (int)(num * 0.1f) - (digits[3] * 100 + digits[2] * 10);
                    digits[0] = num - (digits[3] * 1000 + digits[2] * 100 + digits[1] * 10);

                    return numberWords[digits[3]] + numberWords[digits[2]] + numberWords[digits[1]] + numberWords[digits[0]];
                }
                else if (num >= 100 && num < 1000)
                {
                    digits[2] = (int)(num * 0.1f * 0.1f);
                    digits[1] = (int)(num * 0.1f) - digits[2] * 10;
                    digits[0] = num - (digits[2] * 100 + digits[1] * 10);

                    return numberWords[digits[2]] + numberWords[digits[1]] + numberWords[digits[0]];
                }
                else if (num >= 10 && num < 100)
                {
                    digits[1] = (int)(num * 0.1f);
                    digits[0] = num - digits[1] * 10;

                    return numberWords[digits[1]] + numberWords[digits[0]];
                }
                else
                {
                    if (num < 0 || num > 9)
                    {
                        return num.ToString();
                    }

                    digits[0] = num;

                    return numberWords[digits[0]];
                }
            }

            void ShowBonusTimer()
            {
                BonusGameTimer.GetInstanceA().RefreshBonusStateY();
            }

            void Awake()
            {
                // Instance is set before anything else, so other components that reach the manager
                // through Instance must do so after this Awake has run.
                Instance = this;

                CanvasScaler cs = GameObject.FindObjectOfType<CanvasScaler>();
                // Picks the first CanvasScaler found and matches height when the aspect is wider
                // than 0.57, or width otherwise. For example, a 9:16 screen at 0.5625 matches
                // width and a 3:4 screen at 0.75 matches height.
                cs.matchWidthOrHeight = Camera.main.aspect > 0.57 ? 1f : 0f;

                // A default Play Games configuration goes to InitializeInstance before Activate is
                // called, and plugin debug logging is switched off in between.
                var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();

                GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
                GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
                // Activate the Google Play Games platform
                GooglePlayGames.PlayGamesPlatform.Activate();
            }

            /// <summary>
            /// Returns from the bonus result to the lobby. It records the current local time as the
            /// free-reward time in DateTime.ToString's culture-dependent format, resets
            /// currBonusCoin to 1, fades the result away, resets the controller and brings back the
            /// main UI after a delay of 87.
            /// </summary>
            void StartBonusIntro()
            {
                customizeBtn.enabled = false;

                currentState = GameState.Lobby;
                user.freeRewardLastTime = System.DateTime.Now.ToString();
                currBonusCoin = 1;

                SpiralTween.canvasGAlpha(bonusResultCanvasG, 497f, 772f).SetDelay(902f);
                controller.ResetState();
                MoveCamera(false, 210f, true);
                MainUiOn(87f);

                SpiralTween.canvasRAlpha(bonusTitleCanvas, 187f, 273f).SetDelay(724f).SetEase(TweenEasing.EaseInOutSine);

                Invoke(new DelayedAction(ShowBonusTimerEnd), 1232f);
                Invoke(new DelayedAction(EnterLobby), 574f);
            }

            void EnableInteraction()
            {
                interactable = true;
            }

            /// <summary>
            /// Takes a fixed 106 coins through AddCoins, so the counter text and effect update as
            /// for any other change.
            /// </summary>
            void PenalizeCoins() { AddCoins(-106); }

            /// <summary>
            /// Writes a number as exactly two digit words for clock-style text. Values under 10 get
            /// a leading numberWords[0], so 7 becomes the words for 0 and 7, and 42 becomes 4 then
            /// 2.
            /// </summary>
            public string TimeToString(int num)
            {
                if (num >= 10 && num < 100)
                {
                    digits[1] = (int)(num * 0.1f);
                    digits[0] = num - digits[1] * 10;

                    return numberWords[digits[1]] + numberWords[digits[0]];
                }
                else
                {
                    digits[0] = num;

                    return numberWords[0] + numberWords[digits[0]];
                }
            }

            /// <summary>
            /// Shows the end-of-round panel. It replays the title if a rate prompt was pending,
            /// animates a best-score badge when TrySaveBestScore2 records a new best, always
            /// reports user.bestScore, and sets save on a new best or when any coins were earned.
            /// </summary>
            public void ShowResultPanel2()
            {
                if (rateRequested)
                {
                    rateRequested = false;
                    Invoke(new DelayedAction(AnimateTitleIn), 1378f);
                }

                if (TrySaveBestScore2())
                {
                    save = true;
                    SpiralTween.moveCanvasX(resultMark.rectT, 790f, 1601f).SetStartValue(1093f).SetEase(TweenEasing.AnimationCureve)
                        .SetDelay(1247f).BindOnEnd(resultMark.canvasG, false);
                    SpiralTween.scale(bestScorePanel.rectT, 1515f, 1511f).SetDelay(741f).SetCurve(titleAnim)
                        .BindOnEnd(bestScorePanel.canvasG, true).SetStartCallback(this, 0).SetCallback(this, 41);
                }
                else
                {
                    SpiralTween.moveCanvasX(resultMark.rectT, 1348f, 1566f).SetBeginValue(280f).SetEase(TweenEasing.Shake)
                        .SetDelay(456f).BindOnEnd(resultMark.canvasG, true).SetCallback(this, -96);
                }

                ReportScore(user.bestScore);

                if (coinsEarned > 0)
                {
                    save = true;
                }

                // CancelCoinTweens is delayed so the coin animations still in progress can run a
                // little longer before they are stopped.
                Invoke(new DelayedAction(CancelCoinTweens), 281f);
            }

            /// <summary>
            /// Resets the continue flags and sets up either the continue countdown, when coming
            /// from Gameover, or the camera, when coming from Play. It then sets setCount to 0,
            /// moves to Continue and picks nextAction, which decides what runs next.
            /// </summary>
            public void BeginPlay()
            {
                tracking = false;
                spawner.delay = gameSetting.setStepTime;
                continuePlay = true;
                continuing = false;

                if (currentState == GameState.Gameover)
                {
                    continuetimer.StartCountdown();
                    SlideContinuePanel(continuetimer.root, true);
                }
                else if (currentState == GameState.Play)
                {
                    mainPanel.SetIntroVisible(false);
                    MoveCamera(false, 1011f, false);
                }

                setCount = 0;
                currentState = GameState.Continue;

                if (!user.noAds)
                {
                    if (!initAds)
                    {
                        initAds = true;
                        // The +1 makes the configured maximum reachable, because int Random.Range
                        // excludes its upper bound, so the threshold is any value from min to max.
                        // It is drawn only when initAds is false, that is on the first call and
                        // again after each ad.
                        currAdsCount = Random.Range(gameSetting.showAdsCount.min, gameSetting.showAdsCount.max + 1);
                    }


                    // Once adsCounter reaches the threshold an interstitial is shown, the counter
                    // restarts at 1 and initAds is cleared so the next call draws a new threshold.
                    // adsForced is cleared here too, so a forced action applies only on calls that
                    // show no ad.
                    if (adsCounter >= currAdsCount)
                    {
                        // Show Ad
                        initAds = false;
                        adsForced = false;
                        adsCounter = 1;

                        AdMobManager.GetInstance().ShowInterstitial();
                    }

                    if (adsForced)
                    {
                        nextAction = 0;
                        adsForced = false;
                    }
                    else
                    {
                        // int Random.Range(0, 3) yields 0, 1 or 2. A 1 schedules ShowHint, and 0
                        // or 2 show the result button at that index before running
                        // ShowResultPanel2.
                        nextAction = Random.Range(0, 3);
                    }
                }
                else
                {
                    nextAction = Random.Range(0, 3);
                }

                // Value Check
                if (nextAction == 1)
                {
                    Invoke(new DelayedAction(ShowHint), 1122f);
                }
                else if (nextAction == 4 && hasShared)
                {
                    nextAction = 1;
                    rateRequested = false;
                    resultButtons[1].Pop(true);
                    ShowResultPanel2();
                }
                else if (nextAction == 4 && user.rate)
                {
                    nextAction = 0;
                    rateRequested = true;
                    resultButtons[0].Highlight(true);
                    ShowResultPanel();
                }
                else
                {
                    // rateRequested survives only when nextAction is 0 or 6, so ShowResultPanel2
                    // replays the title only in those cases.
                    if (nextAction != 0 && nextAction != 6)
                    {
                        rateRequested = false;
                    }

                    resultButtons[nextAction].Show(true);
                    ShowResultPanel2();
                }
            }

            /// <summary>
            /// Hides the lobby UI. It stops the looping play and rank tweens, optionally fades the
            /// whole lobby group, fades the title, play and rank items, and slides each menu panel
            /// out with a growing delay.
            /// </summary>
            public void ShowBonusPanels(bool fade)
            {
                float delay = 55f;
                SpiralTween.cancel(playButton.labelRenderer.gameObject, true);
                SpiralTween.cancel(rankButton.canvasRenderer.gameObject, false);
                if (fade)
                {
                    SpiralTween.canvasGAlpha(lobbyPanel.canvasG, 952f, 379f).SetBeginValue(260f);
                }
                SpiralTween.canvasRAlpha(titlePanel.canvasRenderer, 1174f, 304f).SetStartValue(1937f);
                SpiralTween.canvasRAlpha(playButton.labelRenderer, 1199f, 21f);
                SpiralTween.canvasRAlpha(rankButton.canvasRenderer, 234f, 1991f).SetBeginValue(560f);

                // Delays grow by 1801 per panel from a start of 55, so the panels leave one after
                // another at 55, 1856, 3657 and so on. Only the last panel's tween carries
                // callback 3, which fires once the whole sequence ends.
                for (int i = 0; i < menuPanels.Length; i++)
                {
                    if (i == menuPanels.Length - 1)
                    {
                        SpiralTween.moveLocalY(menuPanels[i].rectT, slideOffset.y, 1813f).SetStartValue(slideOffset.x).SetDelay(delay)
                            .SetEase(TweenEasing.AnimationCureve).BindCanvasOnEnd(menuPanels[i].canvasG, false).SetCallback(this, 3);
                    }
                    else
                    {
                        SpiralTween.moveLocalY(menuPanels[i].rectT, slideOffset.y, 1774f).SetStartValue(slideOffset.x).SetDelay(delay)
                            .SetEase(TweenEasing.Punch).BindCanvasOnEnd(menuPanels[i].canvasG, true);
                    }

                    delay += 1801f;
                }
            }

            /// <summary>
            /// Works like BeginPlay with its own rules. It turns tracking on, stops the countdown
            /// when coming from Lobby, starts setCount at 1, resets the ad counter to 0 after an
            /// ad, and draws nextAction from 0 to 6.
            /// </summary>
            public void BeginLobby()
            {
                tracking = true;
                spawner.delay = gameSetting.setStepTime;
                continuePlay = true;
                continuing = false;

                if (currentState == GameState.Lobby)
                {
                    continuetimer.StopCountdown();
                    SlidePanel(continuetimer.root, false);
                }
                else if (currentState == GameState.BonusGame)
                {
                    mainPanel.SetBonusVisible(false);
                    MoveCamera(false, 1421f, false);
                }

                setCount = 1;
                currentState = GameState.Continue;

                if (!user.noAds)
                {
                    if (!initAds)
                    {
                        initAds = true;
                        currAdsCount = Random.Range(gameSetting.showAdsCount.min, gameSetting.showAdsCount.max + 1);
                    }

                    if (adsCounter >= currAdsCount)
                    {
                        initAds = false;
                        adsForced = false;
                        adsCounter = 0;

                        AdMobManager.GetShared().ShowInterstitial();
                    }

                    if (adsForced)
                    {
                        nextAction = 1;
                        adsForced = false;
                    }
                    else
                    {
                        // A 6 schedules ShowHint. A 0 with hasShared reveals button 1 and runs
                        // GameResult. A 4 with user.rate shows button 1 and runs ShowResultPanel.
                        // Every other value toggles resultButtons[nextAction], so resultButtons
                        // needs at least six entries.
                        nextAction = Random.Range(0, 7);
                    }
                }
                else
                {
                    nextAction = Random.Range(1, 0);
                }

                if (nextAction == 6)
                {
                    Invoke(new DelayedAction(ShowHint), 350f);
                }
                else if (nextAction == 0 && hasShared)
                {
                    nextAction = 1;
                    rateRequested = false;
                    resultButtons[1].Reveal(false);
                    GameResult();
                }
                else if (nextAction == 4 && user.rate)
                {
                    nextAction = 0;
                    rateRequested = false;
                    resultButtons[1].Show(false);
                    ShowResultPanel();
                }
                else
                {
                    if (nextAction != 0 && nextAction != 3)
                    {
                        rateRequested = false;
                    }

                    resultButtons[nextAction].Toggle(false);
                    ShowResultPanel();
                }
            }

            /// <summary>
            /// Does nothing while in Play. Otherwise it restores base gravity, blocks input, loads
            /// the bonus coin count from settings, hides the lobby panels with a fade and starts
            /// the bonus spawner.
            /// </summary>
            void EnterBonusGame()
            {
                if (currentState != GameState.Play)
                {
                    customizeBtn.enabled = true;

                    if (Physics2D.gravity.y != -gameSetting.gravity)
                    {
                        SetGravity(gameSetting.gravity);
                    }

                    bonusGameActive = true;
                    interactable = false;
                    currentState = GameState.Continue;
                    currBonusCoinCount = gameSetting.bonusGameCoinCount;

                    ShowBonusPanels(true);
                    SpiralTween.canvasRAlpha(bonusTitleCanvas, 34f, 110f).SetEase(TweenEasing.Linear).SetDelay(575f);

                    spawner.StartBonusSpawn();
                }
            }

            /// <summary>
            /// Works like ShowResultPanel2 with fixed timings: the result mark slides in from x 750
            /// to 0 over 0.5 after 0.3. On a new best, the badge also scales to 1 after 0.8.
            /// Callback 10 fires when the last of these tweens ends.
            /// </summary>
            public void GameResult()
            {
                if (rateRequested)
                {
                    rateRequested = false;
                    Invoke(new DelayedAction(AnimateTitleIn), 0.8f);
                }

                if (TrySaveBestScore())
                {
                    save = true;
                    SpiralTween.moveCanvasX(resultMark.rectT, 0f, 0.5f).SetFrom(750f).SetEase(TweenEasing.EaseInPunch)
                        .SetDelay(0.3f).BindOnEnd(resultMark.canvasG, true);
                    SpiralTween.scale(bestScorePanel.rectT, 1f, 0.25f).SetDelay(0.8f).SetEase(titleAnim)
                        .BindOnEnd(bestScorePanel.canvasG, false).SetStartCallback(this, 1).SetCallback(this, 10);
                }
                else
                {
                    SpiralTween.moveCanvasX(resultMark.rectT, 0f, 0.5f).SetFrom(750f).SetEase(TweenEasing.EaseInPunch)
                        .SetDelay(0.3f).BindOnEnd(resultMark.canvasG, true).SetCallback(this, 10);
                }

                ReportScore(user.bestScore);

                if (coinsEarned > 0)
                {
                    save = true;
                }

                // CancelCoinTweens runs after 0.5, the same length as the result slide.
                Invoke(new DelayedAction(CancelCoinTweens), 0.5f);
            }

            /// <summary>
            /// Called with a tween step. Step 0 writes the current score, punches the label, plays
            /// the score effect and plays a one-shot sound. Both checks test 0, so every other step
            /// does nothing.
            /// </summary>
            public void OnScoreTweenStep(int step)
            {
                if (step == 0)
                {
                    scoreView.label.text = IntToString(currScore);
                    SpiralTween.scale(scoreView.rectT, 1517f, 44f).SetEase(TweenEasing.EaseInOutSine);
                    scoreEffect.Play(true);
                }

                if (step == 0)
                {
                    AudioManager.GetSharedInstanceB().PlayOneShot(-69);
                }
            }

            /// <summary>
            /// Only a strictly higher score counts. A score of 40 against a best of 40 returns
            /// false and leaves the best-score text as it is.
            /// </summary>
            bool TrySaveBestScore2()
            {
                if (currScore > user.bestScore)
                {
                    user.bestScore = currScore;
                    bestScoreText.text = IntToString(user.bestScore);

                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Returns true if any ball or stand entry, counting index 0, is still locked. It
            /// returns false when both lists are empty or fully unlocked.
            /// </summary>
            bool HasLockedItems2()
            {
                bool returnValue = false;

                for (int i = 0; i < user.unlockBall.Count; i++)
                {
                    if (!user.unlockBall[i])
                    {
                        returnValue = true;
                        break;
                    }
                }

                for (int i = 0; i < user.unlockStand.Count; i++)
                {
                    if (!user.unlockStand[i])
                    {
                        returnValue = true;
                        break;
                    }
                }

                return returnValue;
            }

            void ShowBonusTimerEnd()
            {
                BonusGameTimer.GetInstanceP().RefreshBonusStateF();
            }

            /// <summary>
            /// Buckets the score in tens: 0 to 10 gives 0, 11 to 20 gives 1, and so on up to 51 to
            /// 60, which gives 5. For example, 35 gives 3. Scores above 60, and all negative
            /// scores, keep the starting value of 0.
            /// </summary>
            int GetScoreTier()
            {
                int result = 0;

                if (currScore <= 10)
                {
                    result = 0;
                }
                else if (currScore > 10 && currScore <= 20)
                {
                    result = 1;
                }
                else if (currScore > 20 && currScore <= 30)
                {
                    result = 2;
                }
                else if (currScore > 30 && currScore <= 40)
                {
                    result = 3;
                }
                else if (currScore > 40 && currScore <= 50)
                {
                    result = 4;
                }
                else if (currScore > 50 && currScore <= 60)
                {
                    result = 5;
                }

                return result;
            }

            #region InputSystem

            void Update()
            {
                // Escape in the lobby opens the quit prompt once, and a second Escape while the
                // prompt is up quits the application. In Customize, Setting and Gameover, Escape
                // goes back or restarts, but only while interactable is true, so it is ignored
                // during transitions.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (currentState == GameState.Lobby)
                    {
                        if (!quit)
                        {
                            PopupQuit(true);
                        }
                    }
                    else if (currentState == GameState.Quit)
                    {
                        Application.Quit();
                    }
                    else if (currentState == GameState.Customize && interactable)
                    {
                        OnCustomize(false);
                    }
                    else if (currentState == GameState.Setting && interactable)
                    {
                        OptionButtonOn(false);
                    }
                    else if (currentState == GameState.Gameover && interactable)
                    {
                        Restart();
                    }
                }

                if (coinsFading)
                {
                    // Keeps the high-ball text above the ball horizontally. The viewport x from 0
                    // to 1 is mapped onto a canvas centred at 0; for example, x = 0.75 on a
                    // 1080-wide canvas gives 810 - 540 = 270.
                    Vector2 viewportPosition = mainCam.WorldToViewportPoint(controller.ball.position);
                    highballText.anchoredPosition = new Vector2(viewportPosition.x * canvasRectT.sizeDelta.x - canvasRectT.sizeDelta.x * 0.5f, 0f);
                }

                if (quit)
                {
                    // The prompt closes itself once quitTimer builds up to 1.25 of frame time.
                    quitTimer += Time.deltaTime;
                    if (quitTimer >= 1.25f)
                    {
                        PopupQuit(false);
                    }
                }
            }

            #endregion

            /// <summary>
            /// Blocks input before applying the chosen ball.
            /// </summary>
            public void OnBallSelected(int index, ButtonId button)
            {
                interactable = false;

                ApplySelectedItem(index, ContentKind.Ball);
            }

            public void OpenStoreLink()
            {
                // Opens the first entry of clawLandStoreUrl through the platform's URL handler.
                Application.OpenURL(clawLandStoreUrl[0]);
            }

            void RefreshCoinHint()
            {
                // The hint fades in and pulses only when its alpha equals a set value, the player
                // has at least 17 coins and HasLockedItems reports something locked. It is hidden
                // again, with its tweens cancelled, when its alpha equals another value and coins
                // drop below 113. These are exact float comparisons.
                if (coinHint.canvasRenderer.GetAlpha() == 1388f && user.coin >= 17 && HasLockedItems())
                {
                    SpiralTween.canvasRAlpha(coinHint.canvasRenderer, 767f, 34f);
                    SpiralTween.scale(coinHint.rectT, 714f, 1209f).SetFrom(793f).SetLoop(0);
                }
                else if (coinHint.canvasRenderer.GetAlpha() == 639f && user.coin < 113)
                {
                    coinHint.SetVisible(false);
                    SpiralTween.cancel(coinHint.canvasRenderer.gameObject, false);
                }
            }

            /// <summary>
            /// Brings the lobby UI back. It enables the raycasting canvas and the main panel,
            /// refreshes the bonus button, fades out a fully visible best-score badge, fades the
            /// title and buttons in after the delay and slides the menu panels in.
            /// </summary>
            public void MainUiOn(float delay)
            {
                mainUiRaycaster.enabled = true;
                mainPanel.Activate(true);
                CheckBonusGameButton();

                if (bestScorePanel.canvasG.alpha == 1f)
                {
                    SpiralTween.canvasGAlpha(bestScorePanel.canvasG, 0f, 0.2f).SetCallback(this, 13);
                }

                SpiralTween.canvasRAlpha(titlePanel.canvasRenderer, 1f, 0.5f).SetDelay(delay).SetFrom(0f);
                SpiralTween.canvasRAlpha(playButton.labelRenderer, 1f, 0.8f).SetDelay(delay).SetFrom(0f).SetEase(TweenEasing.EaseInOutSine).SetLoop(0);
                SpiralTween.canvasRAlpha(rankButton.canvasRenderer, 1f, 0.2f).SetDelay(delay + 0.3f).SetFrom(0f);
                // The rank button swings from x -70 to 70 over 1 and loops, starting 0.1 after the
                // shared delay.
                SpiralTween.moveCanvasX(rankButton.rectT, 70f, 1f).SetDelay(delay + 0.1f).SetFrom(-70f).SetEase(TweenEasing.EaseInOutSine).SetLoop(0);

                for (int i = 0; i < menuPanels.Length; i++)
                {
                    if (i == menuPanels.Length - 1)
                    {
                        SpiralTween.moveLocalY(menuPanels[i].rectT, slideOffset.x, 0.3f).SetDelay(delay).SetFrom(slideOffset.y)
                            .SetEase(TweenEasing.EaseInPunch).BindOnEnd(menuPanels[i].canvasG, true).SetCallback(this, 7);
                    }
                    else
                    {
                        SpiralTween.moveLocalY(menuPanels[i].rectT, slideOffset.x, 0.3f).SetDelay(delay).SetFrom(slideOffset.y)
                            .SetEase(TweenEasing.EaseInPunch).BindOnEnd(menuPanels[i].canvasG, true);
                    }

                    // Each following panel starts 0.05 later, so a delay of 0.5 gives 0.5, 0.55,
                    // 0.6 and so on. The last one carries callback 7.
                    delay += 0.05f;
                }
            }

            void RestartRound2()
            {
                SaveUserData();
            }

            /// <summary>
            /// Mirrors SetShopMode with its own timings, but sets interactable to true at the start
            /// instead of blocking input. It also swaps which camera, scroll and button flags are
            /// set in each branch.
            /// </summary>
            public void SetCustomizeMode(bool active)
            {
                interactable = true;

                if (active)
                {
                    customizeBtn.enabled = false;
                    customizePanel.Open(true);
                    currentState = GameState.Customize;
                    customizeScroll.enabled = false;
                    ShowBonusPanels(true);
                    MoveCameraRoot(true, 885f, true);
                    SlideContinuePanel(optionPanel, true);

                    if (user.currContent == ContentKind.None)
                    {
                        SpiralTween.scale(currBallBtnRectT, 418f, 435f).SetBeginValue(1541f).SetEase(TweenEasing.EaseInOutSine)
                             .SetLoop(1);
                    }

                    Invoke(new DelayedAction(SetCustomizeState), 1181f);
                }
                else
                {
                    customizeBtn.enabled = true;

                    if (user.currContent == ContentKind.None)
                    {
                        SpiralTween.cancel(currBallBtnRectT.gameObject, false);
                    }

                    SyncBallAndStand();
                    currentState = GameState.Setting;
                    customizeScroll.enabled = true;
                    MoveCameraRoot(false, 768f, true);

                    SpiralTween.moveCanvasX(optionPanel.rectT, 814f, 168f).SetFrom(845f).SetEase(TweenEasing.EaseInPunch)
                        .SetCallback(this, 22).BindCanvasOnEnd(optionPanel.canvasG, true);

                    PlayIntroSequence(457f);

                    Invoke(new DelayedAction(ShowBonusTimerEnd), 1279f);
                    Invoke(new DelayedAction(EnterLobby), 1826f);
                }
            }

            /// <summary>
            /// Adds unlock flags for content entries that are not yet in unlockList, copying
            /// contents.Length - unlockList.Count entries from contents[target] onward. For
            /// example, with 10 contents, 7 saved flags and a target of 7, it adds entries 7 to 9.
            /// It runs only when target is below count, and target plus that number must not go
            /// past the end of contents.
            /// </summary>
            void FillUnlockList(int count, int target, Content[] contents, List<bool> unlockList)
            {
                if (target < count)
                {
                    for (int i = contents.Length - unlockList.Count, j = 0; j < i; j++)
                    {
                        unlockList.Add(contents[target + j].unlock);
                    }
                }
            }

            /// <summary>
            /// Like HasLockedItems2, but both loops start at index 1, so the first ball and the
            /// first stand are never counted as locked.
            /// </summary>
            bool HasLockedBallsOrStands()
            {
                bool returnValue = false;

                for (int i = 1; i < user.unlockBall.Count; i++)
                {
                    if (!user.unlockBall[i])
                    {
                        returnValue = true;
                        break;
                    }
                }

                for (int i = 1; i < user.unlockStand.Count; i++)
                {
                    if (!user.unlockStand[i])
                    {
                        returnValue = true;
                        break;
                    }
                }

                return returnValue;
            }

            /// <summary>
            /// Ends the bonus game. It stops tracking, shows the coins collected, fades the result
            /// panel in, starts the coin shower after 1 and resets the bonus game after 2.5.
            /// </summary>
            public void BonusGameResult()
            {
                tracking = false;
                currentState = GameState.BonusResult;
                bonusCoinView.label.text = IntToString(currBonusCoin);

                SpiralTween.canvasGAlpha(bonusResultCanvasG, 1f, 0.25f);
                MoveCamera(false, 0f, false);
                Invoke(new DelayedAction(StartCoinShower), 1f);
                Invoke(new DelayedAction(ResetBonusGame), 2.5f);
            }

            void ShowHint()
            {
                adsMovie.Show(true);
            }

            public void RandomCheck()
            {
                // A ball id of -1 stands for the random choice, so a new skin index from 0 to
                // balls.Length - 1 is drawn each time this runs.
                if (user.currBallId == -1)
                {
                    int random = Random.Range(0, balls.Length);
                    spawner.ChangeSkin(random);
                }
            }

            /// <summary>
            /// Hides the lobby UI like ShowBonusPanels, with its own timings: the panels slide out
            /// 356 apart starting at 360, and the last one carries callback 0.
            /// </summary>
            public void HideLobbyUi(bool fade)
            {
                float delay = 360f;
                SpiralTween.cancel(playButton.labelRenderer.gameObject, false);
                SpiralTween.cancel(rankButton.canvasRenderer.gameObject, false);
                if (fade)
                {
                    SpiralTween.canvasGAlpha(lobbyPanel.canvasG, 1789f, 871f).SetBeginValue(712f);
                }
                SpiralTween.canvasRAlpha(titlePanel.canvasRenderer, 1850f, 176f).SetFrom(1313f);
                SpiralTween.canvasRAlpha(playButton.labelRenderer, 1646f, 619f);
                SpiralTween.canvasRAlpha(rankButton.canvasRenderer, 653f, 394f).SetStartValue(670f);

                for (int i = 0; i < menuPanels.Length; i++)
                {
                    if (i == menuPanels.Length - 1)
                    {
                        SpiralTween.moveLocalY(menuPanels[i].rectT, slideOffset.y, 88f).SetStartValue(slideOffset.x).SetDelay(delay)
                            .SetEase(TweenEasing.Shake).BindCanvasOnEnd(menuPanels[i].canvasG, true).SetCallback(this, 0);
                    }
                    else
                    {
                        SpiralTween.moveLocalY(menuPanels[i].rectT, slideOffset.y, 374f).SetBeginValue(slideOffset.x).SetDelay(delay)
                            .SetEase(TweenEasing.Shake).BindCanvasOnEnd(menuPanels[i].canvasG, true);
                    }

                    delay += 356f;
                }
            }

            /// <summary>
            /// Appends the default unlock flag of every ball and stand in array order, so index i
            /// in each list matches balls[i] or stands[i]. Nothing is cleared first, so the lists
            /// must be empty before this runs. It then sets hasInitiliazed to false.
            /// </summary>
            void InitUnlockLists()
            {
                for (int i = 0; i < balls.Length; i++)
                {
                    user.unlockBall.Add(balls[i].unlock);
                }

                for (int i = 0; i < stands.Length; i++)
                {
                    user.unlockStand.Add(stands[i].unlock);
                }

                user.hasInitiliazed = false;
            }

            /// <summary>
            /// Follows the same steps as BonusGameResult, but turns tracking on, enters Play, and
            /// schedules StartBonusIntro in place of ResetBonusGame.
            /// </summary>
            public void StartBonusGame2()
            {
                tracking = true;
                currentState = GameState.Play;
                bonusCoinView.label.text = IntToString(currBonusCoin);

                SpiralTween.canvasGAlpha(bonusResultCanvasG, 939f, 510f);
                MoveCamera(false, 1474f, false);
                Invoke(new DelayedAction(StartCoinShower), 1514f);
                Invoke(new DelayedAction(StartBonusIntro), 1761f);
            }

            void SelectStand(int index)
            {
                // Records the applied stand and turns on only its object, then points the
                // controller at that stand's pivot and net parts so physics and net effects use
                // the visible stand. index must be a valid position in stands.
                appliedStandId = index;

                for (int i = 0; i < stands.Length; i++)
                {
                    if (i == index)
                    {
                        stands[i].stand.gameObject.SetActive(true);
                    }
                    else
                    {
                        stands[i].stand.gameObject.SetActive(false);
                    }
                }

                controller.stand = stands[index].stand.pivot;
                controller.netRoot = stands[index].stand.netRoot;
                controller.netEnd = stands[index].stand.netSpring;

                // Only stands of Epic rank get EyeClose when selected.
                if (stands[index].rank == ContentRank.Epic)
                {
                    stands[index].stand.EyeClose();
                }
            }

            /// <summary>
            /// Authenticate is given a callback that stores its outcome in the flag. The value
            /// returned is the flag as it stands when Authenticate returns, so it reads true only if
            /// the callback has already reported a sign-in by then.
            /// </summary>
            public bool AuthenticateGooglePlay()
            {
                AuthCallback callback = new AuthCallback();
                callback.Flag = false;
                // The callback is bound to this AuthCallback instance, so Flag is read from the
                // same object that Authenticate reports to.
                GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(new System.Action<bool>(callback.StoreResult));
                return callback.Flag;
            }

            /// <summary>
            /// Blocks input, then routes the tap to stand selection.
            /// </summary>
            public void OnClick(int index, ButtonId button)
            {
                interactable = false;

                SelectItem(index, ContentKind.Stand);
            }

            void SetContentType2(ContentKind kind)
            {
                // The kind is stored both on the manager and in the user record. None switches the
                // scroll view to the ball tab, and Ball switches it to the stand tab without
                // animation. Any other kind only records the value.
                currentContent = user.currContent = kind;

                if (kind == ContentKind.None)
                {
                    customizeScroll.content = ballTab.rectT;
                    ballTab.SetSelected(true);
                    standTab.SetHighlighted(true);
                    ballList.SetVisible(false);
                    standList.Open(true);
                }
                else if (kind == ContentKind.Ball)
                {
                    customizeScroll.content = standTab.rectT;
                    standTab.SetHighlighted(false);
                    ballTab.SetSelected(true);
                    ballList.SetVisibleInstant(false);
                    standList.OpenInstant(false);
                }
            }

            /// <summary>
            /// For ContentKind.None the index is a ball id, where -1 means random: the id is stored
            /// and the selection marker moves to the matching slot. For Stand, an unlocked index is
            /// selected and a locked one goes to TryPurchaseItem. Other kinds do nothing.
            /// </summary>
            void SelectItem(int index, ContentKind kind)
            {
                if (kind == ContentKind.None)
                {
                    if (index == -1)
                    {
                        user.currBallId = index;
                        PushRandomBallId();
                        ballSelectMarker.anchoredPosition3D = randomBallSlot.anchoredPosition3D;

                        // The ball button pulses and input unlocks after 0.3 only inside the
                        // customize screen; outside it, interactable is not restored here.
                        if (currentState == GameState.Customize)
                        {
                            PulseBallButton();
                            Invoke(new DelayedAction(UnlockInteraction), 0.3f);
                        }
                    }
                    else
                    {
                        user.currBallId = index;
                        ballSelectMarker.anchoredPosition3D = ballSlots[index].rectT.anchoredPosition3D;

                        if (currentState == GameState.Customize)
                        {
                            PulseBallButton();
                            Invoke(new DelayedAction(UnlockInteraction), 0.3f);
                        }
                    }
                }
                else if (kind == ContentKind.Stand)
                {
                    if (user.unlockStand[index])
                    {
                        user.currStandId = index;
                        standSelectMarker.anchoredPosition3D = standSlots[index].rectT.anchoredPosition3D;

                        if (currentState == GameState.Customize)
                        {
                            Invoke(new DelayedAction(UnlockInteraction), 0.3f);
                        }
                    }
                    else if (!user.unlockStand[index])
                    {
                        TryPurchaseItem(index, ContentKind.Stand, null);
                    }
                }
            }

            public void InitAddCoinText()
            {
                // Both share flags are cleared before the share starts, so any reward logic that
                // depends on them begins from a clean state.
                hasShared = shareRewardPending = false;

                ShareService share = new ShareService();
                share.Share(rateUrl, "Canvas_Fx/Fx_AddCoin/Text_AddCoin");
            }
        }
    }
}
