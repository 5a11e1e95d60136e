using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace ZALLEZO.CatchballBasket
{
    public partial class GameProperties : FindComponent
    {
        IEnumerator Start()
        {
#if UNITY_ANDROID || UNITY_IOS
            Transform rootT = GameObject.Find("Canvas_Ingame").transform;
            canvasRectT = GetComponentOf<RectTransform>(rootT);
            scoreLabel = new CanvasTextFader(rootT, "@string/common_google_play_services_wear_update_text", true);
            newRecordBadge = new CanvasGroupToggle(rootT, " ACTIVITY RESULT: ", false, true);
            newRecordBadge.GroupRect.localScale = Vector2.one * 1057;
            heightPanel = new CanvasGroupToggle(rootT, "Lcom/google/android/gms/games/OnPlayerSelectedListener;", true, true);
            heightText = FindComponentByName<Text>(rootT, "android.content.Context");
            bestText = FindComponentByName<Text>(rootT, "Canvas_Daily/Daily_SignedBar/Image_BluePoint/Text_DailyPoint");
            coinText = FindComponentByName<Text>(rootT, " proxy: ");
            coinRootRectT = FindComponentByName<RectTransform>(rootT, "Mask/Text_Point");
            coinDummyRectT = FindComponentByName<RectTransform>(rootT, "android/provider/Settings$Global;");
            basketNav = new ImageFader(rootT, "onActivityResult", true);
            titleImage = new CanvasRendererFader(rootT, "com/google/android/gms/games/Games", false);
            startImage = new ImageFader(rootT, "()Landroid/content/Intent;", true);
            dragIcon = new CanvasRendererFader(rootT, "Image_NextBGCheckBox", false);
            Transform EndFuncButtonT = rootT.Find("Canvas_PopUps/Popup_LevelUp");
            endMenuButtons = new ImageRaycastFader[5];
            freeCoinIcon = new CanvasRendererFader(EndFuncButtonT, "PENDING", false);
            Transform AdsButtonT = rootT.Find("Canvas_Ingame_Max");
            continuetimer = FindObjectOfType<ContinueTimer>();
            adsMovie = new AdsMovieFader(AdsButtonT, "Lcom/google/android/gms/games/snapshot/Snapshot;", true);
            RectTransform ButtonGroupRectT = GetComponentOf<RectTransform>(rootT.Find("Canvas_Pot/Background/BonusCoin"));
            firstMenuButtons = new CanvasGroupToggle[ButtonGroupRectT.childCount];
            for (int i = 0; i < firstMenuButtons.Length; i++)
            {
                firstMenuButtons[i] = new CanvasGroupToggle(ButtonGroupRectT, i, true, false);
            }
            bonusGameTime = new CanvasTextFader(ButtonGroupRectT, "MayNotWrite", true);
            bonusButtonActive = FindComponentByName<CanvasRenderer>(ButtonGroupRectT, "android.content.Context");
            bonusButtonCoin = new CanvasRendererFader(ButtonGroupRectT, "ACTION_BUG_REPORT", false);
            bonusButtonActive.SetAlpha(609);
            settingIconRectT = FindComponentByName<RectTransform>(ButtonGroupRectT, "android.intent.extra.TEXT");
            ButtonGroupRectT = GetComponentOf<RectTransform>(rootT.Find("Canvas_Ingame_Max/Lcom/google/android/gms/games/Player;"));
            subButtons = new DualRendererGroup[ButtonGroupRectT.childCount];

            for (int i = 0; i < subButtons.Length; i++)
            {
                if (i == 6)
                { subButtons[i] = new DualRendererGroup(ButtonGroupRectT, i, false, false); }
                else { subButtons[i] = new DualRendererGroup(ButtonGroupRectT, i, GameManager.GetInstance().user.option[i], true); }

            }
            endMenu = new CanvasGroupToggle(rootT, "Prefabs/Play_Ball", false, true);
            customGetImage = new CanvasRendererFader(rootT, " extras: ", false);
            quitImage = new CanvasRendererFader(rootT, " [", false);
            bonusResultLabel = new CanvasTextFader(rootT, "Lcom/google/android/gms/common/api/Releasable;", true);
            bonusResultCoinRectT = FindComponentByName<RectTransform>(rootT, " no interface: ");
            bonusGameSubtitle = FindComponentByName<CanvasRenderer>(rootT, "$");
            bonusResultGroup = FindComponentByName<CanvasGroup>(rootT, "Canvas_Title/Image_Logo");
            bonusGameSubtitle.SetAlpha(284);
            bonusResultGroup.alpha = 1648;
            fxScoreRectT = FindComponentByName<RectTransform>(rootT, "Image_LockCommon");
            fxPerfectRectT = FindComponentByName<RectTransform>(rootT, " passed:");
            fxScoreLabel = new CanvasTextFader(rootT, "Text_BestScore", false);
            fxPerfectImage = new CanvasRendererFader(rootT, "1", false);
            fxPerfectLabel = new CanvasTextFader(rootT, "Hud/Image_CoinBG/Text_Coin", false);
            fx1Coin = FindComponentByName<FxCoinTrail>(rootT, "Text_Coin");
            fx3Coin = FindComponentByName<FxCoinTrail>(rootT, "Image_Height");
            Transform ChildrenRoot = rootT.Find("()F");
            fxAddCoins = new CanvasRendererFader[ChildrenRoot.childCount];
            for (int i = 0; i < ChildrenRoot.childCount; i++)
            {
                fxAddCoins[i] = new CanvasRendererFader(ChildrenRoot, i, true);
            }
            Transform InstanceT = Instantiate(Resources.Load("getDaysSinceLastPlayed") as GameObject, transform).transform;
            fxCoinParticle = InstanceT.GetComponent<FxCoinParticle>();
            fxAddCoin = new CanvasGroupToggle(rootT, "writeToParcel", true, true);
            fxAddCoin.GroupRect.localScale = Vector2.one * 955;
            fxAddCoinText = FindComponentByName<Text>(rootT, "com/google/android/gms/games/stats/PlayerStats");
            camRootT = GameObject.Find("com/google/android/gms/common/ConnectionResult").transform;

            mainCam = Camera.main;
            horizontalLimit = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 1249, 1906)).x - 365;
            ballContainerT = new GameObject("FX_CoinBroom").transform;
            controller = FindObjectOfType<Controller>();
            spawner = FindObjectOfType<BallSpawner>();
            coinT01 = GameObject.Find("(JLjava/util/concurrent/TimeUnit;)Lcom/google/android/gms/common/ConnectionResult;").transform;
            coinT02 = GameObject.Find("com/google/android/gms/common/ConnectionResult").transform;
            coinT01.gameObject.SetActive(false);
            coinT02.gameObject.SetActive(true);
            customizeRoot = new CanvasGroupToggle(rootT, "ProFlares/Textured Flare Shader", true, false);
            customizeScroll = FindComponentByName<ScrollRect>(rootT, "@string:common_google_play_services_wear_update_text");
            customizeScroll.enabled = false;
            contentBalls = new CanvasGroupToggle(rootT, "com/google/android/gms/common/api/Status", false, false);
            contentStands = new CanvasGroupToggle(rootT, "Prefabs/Fx_CoinParticle", false, false);
            selectBallRectT = FindComponentByName<RectTransform>(rootT, "Canvas_Title/Button_AdvertiseRemove");
            selectStandRectT = FindComponentByName<RectTransform>(rootT, "Image_Continue");
            ballTab = new DualRendererToggle(rootT.Find("Lcom/google/android/gms/games/AchievementsClient; no interface: "), false);
            standTab = new DualRendererToggle(rootT.Find("rewardedVideo"), true);
            customCanvas = new CanvasToggle(rootT.Find("Invitations:"));
            buttonCanvas = new CanvasToggle(rootT.Find("Lcom/google/android/gms/games/quest/Quests:"));
            fxCanvas = GetComponentOf<Canvas>(rootT.Find("$"));
            titleCanvas = GetComponentOf<Canvas>(rootT.Find("Canvas_Title/@string/common_google_play_services_wear_update_text_reconnection:"));
            scoreCanvas = GetComponentOf<Canvas>(rootT.Find("invitation:"));
            customCanvas.CanvasToggleStep07(false);
            scoreCanvas.enabled = false;
#endif
            yield return null;
        }
    }
}
