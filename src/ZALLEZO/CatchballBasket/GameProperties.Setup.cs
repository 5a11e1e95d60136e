/*
 * Wires a GameProperties instance to its scene in a single coroutine step, storing UI wrappers,
 * camera and gameplay references on the owner. SetupEnumerator tracks progress in state and a
 * disposed flag: 0 means not yet run, 1 means it ran and yielded once, and -1 means finished.
 * MoveNext does every lookup on its first call and yields one null. Later calls return false. Most
 * lookups are child paths under the active object named Canvas, so the scene hierarchy must match
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZALLEZO.CatchballBasket
{
    public partial class GameProperties : FindComponent
    {
        private sealed partial class SetupEnumerator : IEnumerator, System.IDisposable, IEnumerator<object>
        {
            /// <summary>
            /// Gives the last yielded value, which MoveNext always leaves as null.
            /// </summary>
            private object GetCurrent()
            {
                return current;
            }

            /// <summary>
            /// Sets state back to 0 so the next MoveNext runs the whole setup again. Clearing
            /// disposed lets that run advance to state 1 and yield, instead of ending at once.
            /// </summary>
            public void Restart()
            {
                disposed = false;
                state = 0;
            }

            /// <summary>
            /// Reads the same field as GetCurrent.
            /// </summary>
            private object GetCurrentObject()
            {
                return current;
            }

            /// <summary>
            /// With state -1, every later MoveNext returns false without touching owner. The
            /// disposed flag also keeps a running MoveNext from moving to state 1.
            /// </summary>
            public void Dispose()
            {
                disposed = true;
                state = -1;
            }

            /// <summary>
            /// Rewinding is rejected; Restart is the way to run the setup again.
            /// </summary>
            public void Reset2()
            {
                throw new System.NotSupportedException();
            }

            public bool MoveNext()
            {
                // state is set to -1 before any work, so a lookup that throws part-way leaves the
                // enumerator finished rather than able to repeat half a setup.
                int step = state;
                state = -1;
                // Only state 0 does work. State 1 (after the single yield) and -1 both end the
                // iteration here.
                if (step != 0) {
                    return false;
                }

                // GameObject.Find only returns an active object, so the Canvas must be active when
                // this step runs, or .transform throws.
                rootT = GameObject.Find("Canvas").transform;
                owner.canvasRectT = GetComponentOf<RectTransform>(rootT);
                owner.scoreLabel = new CanvasTextFader(rootT, "Canvas_Score/Text_Score", false);
                owner.newRecordBadge = new CanvasGroupToggle(rootT, "Canvas_Score/Text_Score/NewRecord", false, false);
                // Scaling Vector2.one by 0.5 halves x and y. Assigning the Vector2 to localScale
                // sets z to 0.
                owner.newRecordBadge.GroupRect.localScale = Vector2.one * 0.5f;
                owner.heightPanel = new CanvasGroupToggle(rootT, "Hud/Image_HeightBG", false, false);
                owner.heightText = FindComponentByName<Text>(rootT, "Hud/Image_HeightBG/Text_Height");
                owner.bestText = FindComponentByName<Text>(rootT, "Hud/Icon_Best/Text_Best");
                owner.coinText = FindComponentByName<Text>(rootT, "Hud/Icon_Coin/Text_Coin");
                owner.coinRootRectT = FindComponentByName<RectTransform>(rootT, "Hud/Icon_Coin");
                owner.coinDummyRectT = FindComponentByName<RectTransform>(rootT, "Hud/CoinDummy");
                owner.basketNav = new ImageFader(rootT, "Canvas_Fx/Icon_Nav", false);
                owner.titleImage = new CanvasRendererFader(rootT, "Canvas_Title/Title/Image_Title", false);
                owner.startImage = new ImageFader(rootT, "Canvas_Title/Title/Image_Start", false);
                owner.dragIcon = new CanvasRendererFader(rootT, "Canvas_Title/Title/Icon_Drag", false);
                // Kept in a field so the four end-menu wrappers and the free-coin icon are all
                // resolved under the same node.
                EndFuncButtonT = rootT.Find("Canvas_Button/EndMenu/EndFuncButton");
                // The size is fixed at four, not read from the child count. Each wrapper receives
                // its index 0 to 3 with EndFuncButtonT.
                owner.endMenuButtons = new ImageRaycastFader[4];
                for (int i = 0; i < 4; i++) {
                    owner.endMenuButtons[i] = new ImageRaycastFader(EndFuncButtonT, i, false);
                }
                owner.freeCoinIcon = new CanvasRendererFader(EndFuncButtonT, "Icon_FreeCoin", false);
                AdsButtonT = rootT.Find("Canvas_Button/EndMenu/Button_Ads");
                // FindObjectOfType returns null when no active ContinueTimer exists, so
                // continuetimer can be null.
                owner.continuetimer = Object.FindObjectOfType<ContinueTimer>();
                owner.adsMovie = new AdsMovieFader(AdsButtonT, "Mask/RawImage_Ads", false);
                // ButtonGroupRectT points at FirstMenu first. The bonus-game and setting lookups
                // below depend on it until it is reassigned to SubButton.
                ButtonGroupRectT = GetComponentOf<RectTransform>(rootT.Find("Canvas_Button/FirstMenu"));
                // One toggle per child of FirstMenu, so a button added to that menu gets a wrapper
                // without code changes.
                owner.firstMenuButtons = new CanvasGroupToggle[ButtonGroupRectT.childCount];
                for (int i = 0; i < owner.firstMenuButtons.Length; i++) {
                    owner.firstMenuButtons[i] = new CanvasGroupToggle(ButtonGroupRectT, i, true, true);
                }
                owner.bonusGameTime = new CanvasTextFader(ButtonGroupRectT, "Button_BonusGame/Text_Timer", false);
                owner.bonusButtonActive = FindComponentByName<CanvasRenderer>(ButtonGroupRectT, "Button_BonusGame/Button_Active");
                owner.bonusButtonCoin = new CanvasRendererFader(ButtonGroupRectT, "Button_BonusGame/Icon_Coin", false);
                // The active overlay starts fully transparent.
                owner.bonusButtonActive.SetAlpha(0.0f);
                owner.settingIconRectT = FindComponentByName<RectTransform>(ButtonGroupRectT, "Button_Setting/Icon_Setting");
                ButtonGroupRectT = GetComponentOf<RectTransform>(rootT.Find("Canvas_Button/SubButton"));
                owner.subButtons = new DualRendererGroup[ButtonGroupRectT.childCount];
                for (int i = 0; i < owner.subButtons.Length; i++) {
                    // Sub-button 2 always starts with true. Every other index i reads
                    // user.option[i], so option needs entries up to childCount-1; for example,
                    // with four children, option[0], option[1] and option[3] are read.
                    if (i == 2) {
                        owner.subButtons[i] = new DualRendererGroup(ButtonGroupRectT, i, true, false);
                    } else {
                        owner.subButtons[i] = new DualRendererGroup(ButtonGroupRectT, i, GameManager.Instance2.user.option[i], false);
                    }
                }
                owner.endMenu = new CanvasGroupToggle(rootT, "Canvas_Button/EndMenu", false, false);
                owner.customGetImage = new CanvasRendererFader(rootT, "Canvas_Button/FirstMenu/Button_Custom/Image_Get", false);
                owner.quitImage = new CanvasRendererFader(rootT, "Canvas_Title/Image_Quit", false);
                owner.bonusResultLabel = new CanvasTextFader(rootT, "Hud/BonusGame_Result/Text_Coin", true);
                owner.bonusResultCoinRectT = FindComponentByName<RectTransform>(rootT, "Hud/BonusGame_Result/Icon_Coin");
                owner.bonusGameSubtitle = FindComponentByName<CanvasRenderer>(rootT, "Hud/Subtitle_BonusGame");
                owner.bonusResultGroup = FindComponentByName<CanvasGroup>(rootT, "Hud/BonusGame_Result");
                // The bonus subtitle and the whole result group start invisible.
                owner.bonusGameSubtitle.SetAlpha(0.0f);
                owner.bonusResultGroup.alpha = 0.0f;
                owner.fxScoreRectT = FindComponentByName<RectTransform>(rootT, "Canvas_Fx/Fx_Score");
                owner.fxPerfectRectT = FindComponentByName<RectTransform>(rootT, "Canvas_Fx/Fx_Score/Fx_Perfect");
                owner.fxScoreLabel = new CanvasTextFader(rootT, "Canvas_Fx/Fx_Score/Fx_Score", false);
                owner.fxPerfectImage = new CanvasRendererFader(rootT, "Canvas_Fx/Fx_Score/Fx_Perfect/Image_Perfect", false);
                owner.fxPerfectLabel = new CanvasTextFader(rootT, "Canvas_Fx/Fx_Score/Fx_Perfect/Text_Perfect", false);
                owner.fx1Coin = FindComponentByName<FxCoinTrail>(rootT, "Canvas_Fx/Fx_1Coin");
                owner.fx3Coin = FindComponentByName<FxCoinTrail>(rootT, "Canvas_Fx/Fx_3Coin");
                ChildrenRoot = rootT.Find("Canvas_Fx/Fx_Score/Fx_AddCoinRoot");
                owner.fxAddCoins = new CanvasRendererFader[ChildrenRoot.childCount];
                // One fader per child of Fx_AddCoinRoot, indexed in child order.
                for (int i = 0; i < ChildrenRoot.childCount; i++) {
                    owner.fxAddCoins[i] = new CanvasRendererFader(ChildrenRoot, i, false);
                }
                // The prefab is loaded by its Resources path and instantiated as a child of owner,
                // so it is destroyed together with owner.
                InstanceT = Object.Instantiate(Resources.Load("Prefabs/Fx_CoinParticle") as GameObject, owner.transform).transform;
                owner.fxCoinParticle = InstanceT.GetComponent<FxCoinParticle>();
                owner.fxAddCoin = new CanvasGroupToggle(rootT, "Canvas_Fx/Fx_AddCoin", false, false);
                owner.fxAddCoin.GroupRect.localScale = Vector2.one * 0.5f;
                owner.fxAddCoinText = FindComponentByName<Text>(rootT, "Canvas_Fx/Fx_AddCoin/Text_AddCoin");
                owner.camRootT = GameObject.Find("CamRoot").transform;
                owner.mainCam = Camera.main;
                // (Screen.width, 0) is the bottom-right screen corner, and its world x minus 0.7
                // is the right-hand limit. For example, if that corner maps to x = 3.2,
                // horizontalLimit is 2.5.
                owner.horizontalLimit = Camera.main.ScreenToWorldPoint(new Vector3 (Screen.width, 0, 0)).x - 0.7f;
                // Each run of this step creates a fresh BallContainer object.
                owner.ballContainerT = new GameObject ("BallContainer").transform;
                owner.controller = Object.FindObjectOfType<Controller>();
                owner.spawner = Object.FindObjectOfType<BallSpawner>();
                // Both coin objects must be active here, because Find skips inactive ones. After
                // SetActive(false), a later Find by these names returns null.
                owner.coinT01 = GameObject.Find("1Coin").transform;
                owner.coinT02 = GameObject.Find("3Coin").transform;
                owner.coinT01.gameObject.SetActive(false);
                owner.coinT02.gameObject.SetActive(false);
                owner.customizeRoot = new CanvasGroupToggle(rootT, "Canvas_Custom/Customize", false, false);
                owner.customizeScroll = FindComponentByName<ScrollRect>(rootT, "Canvas_Custom/Customize/ScrollView");
                // The scroll view starts disabled, so it cannot be dragged until it is enabled
                // again.
                owner.customizeScroll.enabled = false;
                owner.contentBalls = new CanvasGroupToggle(rootT, "Canvas_Custom/Customize/ScrollView/Viewport/ContentBalls", false, false);
                owner.contentStands = new CanvasGroupToggle(rootT, "Canvas_Custom/Customize/ScrollView/Viewport/ContentStands", false, false);
                owner.selectBallRectT = FindComponentByName<RectTransform>(rootT, "Canvas_Custom/Customize/ScrollView/Viewport/ContentBalls/Image_SelectBall");
                owner.selectStandRectT = FindComponentByName<RectTransform>(rootT, "Canvas_Custom/Customize/ScrollView/Viewport/ContentStands/Image_SelectStand");
                owner.ballTab = new DualRendererToggle(rootT.Find("Canvas_Custom/Customize/TapButton_Ball"), false);
                owner.standTab = new DualRendererToggle(rootT.Find("Canvas_Custom/Customize/TapButton_Stand"), false);
                owner.customCanvas = new CanvasToggle(rootT.Find("Canvas_Custom"));
                owner.buttonCanvas = new CanvasToggle(rootT.Find("Canvas_Button"));
                owner.fxCanvas = GetComponentOf<Canvas>(rootT.Find("Canvas_Fx"));
                owner.titleCanvas = GetComponentOf<Canvas>(rootT.Find("Canvas_Title"));
                owner.scoreCanvas = GetComponentOf<Canvas>(rootT.Find("Canvas_Score"));
                owner.customCanvas.CanvasToggleStep04(false);
                // The score canvas's Canvas component starts disabled, so it is not drawn until it
                // is re-enabled.
                owner.scoreCanvas.enabled = false;

                // Yielding null makes a Unity coroutine resume on the next frame. State becomes 1
                // only when not disposed, and the next call then returns false, so the coroutine
                // ends after this one step.
                current = null;
                if (!disposed) {
                    state = 1;
                }
                return true;
            }
        }
    }
}
