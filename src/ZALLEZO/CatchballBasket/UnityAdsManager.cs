/*
 * Wraps Unity Ads rewarded video for the game. Awake sets the static instance and Start
 * initializes the Ads SDK. Several entry points each check that the rewarded placement is ready,
 * choose a result callback by an integer ad type and show the ad. The callbacks run when the ad
 * closes and act on GameManager according to whether it finished, was skipped or failed: they
 * grant a continue, coins, a game start or the game-over panel. When no ad is ready, an entry
 * point only sets GameManager's interactable flag, to true in some and false in others.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace ZALLEZO.CatchballBasket
{
    public class UnityAdsManager : MonoBehaviour
    {
        /// <summary>
        /// The ID handed to Advertisement.Initialize in InitializeAds.
        /// </summary>
        private static readonly string gameID = "YOUR_UNITY_ADS_GAME_ID";

        // 報酬リワード動画広告のプレースメント名
        private static readonly string rewardedPlacement = "rewardedVideo";

        /// <summary>
        /// Holds whichever manager ran Awake last, and is null before any has. If two managers
        /// exist, the later Awake replaces the earlier one.
        /// </summary>
        private static UnityAdsManager instance;
        public static UnityAdsManager Instance { get { return instance; } }

        // Start is called before the first frame update
        void Start()
        {
            InitializeAds();
        }

        /// <summary>
        /// Awake runs before Start, so Instance is already set when the SDK is initialized and when
        /// other scripts' Start methods run.
        /// </summary>
        void Awake()
        {
            instance = this;
        }

        void InitializeAds()
        {
            Advertisement.Initialize(gameID);
            Advertisement.Initialize(gameID);
        }

        /// <summary>
        /// GetInstance, GetInstanceAlt, GetInstanceSecond, GetInstanceThird and the Instance
        /// property all return the same field.
        /// </summary>
        static public UnityAdsManager GetInstance()
        {
            return instance;
        }

        static public UnityAdsManager GetInstanceAlt()
        {
            return instance;
        }

        static public UnityAdsManager GetInstanceSecond()
        {
            return instance;
        }

        static public UnityAdsManager GetInstanceThird()
        {
            return instance;
        }

        /// <summary>
        /// Acts only on type 0, which offers a continue, and type 2, which rewards through
        /// RewardAdsCoin2. Any other type with a ready ad shows nothing and changes no state. If no
        /// ad is ready, input is turned off.
        /// </summary>
        public void ShowAdAt(int adType)
        {
            if (Advertisement.IsReady(rewardedPlacement))
            {
                if (adType == 0)
                {
                    // Turned on before Show, so the continue timer is already running while the ad
                    // plays. ContinueClose never turns it back off.
                    GameManager.GetInstance().continuetimer.on = true;
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = ContinueClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }

                else if (adType == 2)
                {
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = luckADClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }
            }
            else
            {
                GameManager.GetInstance().interactable = false;
            }
        }

        /// <summary>
        /// Same as ShowAdAt but also takes type 1, which opens the game-over panel once the ad
        /// finishes. Unlike ShowAdAt, it turns input on when no ad is ready.
        /// </summary>
        public void ShowAdAtWithCoin(int adType)
        {
            if (Advertisement.IsReady(rewardedPlacement))
            {
                if (adType == 0)
                {
                    GameManager.GetInstance().continuetimer.on = true;
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = ContinueClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }

                else if (adType == 1)
                {
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = GameOverClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }

                else if (adType == 2)
                {
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = luckADClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }
            }
            else
            {
                GameManager.GetInstance().interactable = true;
            }
        }

        /// <summary>
        /// Type 0 starts play through StartPlayCloseAlt and type 1 leads to the game-over panel.
        /// Type 2 is not handled here, and input is turned off when no ad is ready.
        /// </summary>
        public void ShowAdAtWithFallback(int adType)
        {
            if (Advertisement.IsReady(rewardedPlacement))
            {
                if (adType == 0)
                {
                    GameManager.GetInstance().continuetimer.on = true;
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = StartPlayCloseAlt
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }

                else if (adType == 1)
                {
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = GameOverClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }
            }
            else
            {
                GameManager.Instance2.interactable = false;
            }
        }

        /// <summary>
        /// Type 0 starts play, type 1 rewards through RewardAdsCoin1 and type 2 through
        /// RewardAdsCoin2. Input is turned on when no ad is ready.
        /// </summary>
        public void ShowRewardedAd(int adType)
        {
            if (Advertisement.IsReady(rewardedPlacement))
            {
                if (adType == 0)
                {
                    // The continue timer is paused while the ad plays. StartPlayClose turns it
                    // back on if the ad is skipped or fails.
                    GameManager.Instance2.continuetimer.on = false;
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = StartPlayClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }
                else if (adType == 1)
                {
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = CoinOneClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }
                else if (adType == 2)
                {
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = luckADClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }
            }
            else
            {
                GameManager.Instance2.interactable = true;
            }
        }

        /// <summary>
        /// Here the lucky-coin callback is chosen by type 3, not 2, so a caller passing 2 shows
        /// nothing.
        /// </summary>
        public void ShowAdSelect(int adType)
        {
            if (Advertisement.IsReady(rewardedPlacement))
            {
                if (adType == 0)
                {
                    GameManager.GetInstance().continuetimer.on = true;
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = ContinueClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }

                else if (adType == 3)
                {
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = luckADClose
                    };
                    Advertisement.Show(rewardedPlacement, options);
                }
            }
            else
            {
                GameManager.Instance2.interactable = false;
            }
        }

        /// <summary>
        /// Only a finished ad grants the continue. A skip or failure leaves both the continue timer
        /// and interactable as they were.
        /// </summary>
        void ContinueClose(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    GameManager.Instance2.SetContinuePlay(true);
                    break;

                case ShowResult.Skipped:
                    break;

                case ShowResult.Failed:
                    break;
            }
        }

        /// <summary>
        /// Callback for ShowRewardedAd type 1. A finished ad pays through RewardAdsCoin1.
        /// </summary>
        void CoinOneClose(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    GameManager.Instance2.RewardAdsCoin1();
                    break;

                // A skipped or failed ad gives nothing, but hands input back.
                case ShowResult.Skipped:
                case ShowResult.Failed:
                    GameManager.Instance2.interactable = true;
                    break;
            }
        }

        /// <summary>
        /// Callback shared by type 2 in ShowAdAt, ShowAdAtWithCoin and ShowRewardedAd, and by type
        /// 3 in ShowAdSelect.
        /// </summary>
        void luckADClose(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    GameManager.Instance2.RewardAdsCoin2();
                    break;

                // A skipped or failed ad gives nothing, but hands input back.
                case ShowResult.Skipped:
                case ShowResult.Failed:
                    GameManager.Instance2.interactable = true;
                    break;
            }
        }

        /// <summary>
        /// The game-over panel opens only when the ad finishes. A skip or failure leaves the screen
        /// unchanged.
        /// </summary>
        void GameOverClose(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    GameManager.GetInstance().ShowGameOverPanel();
                    break;

                case ShowResult.Skipped:
                    break;

                case ShowResult.Failed:
                    break;
            }
        }

        /// <summary>
        /// Pairs with ShowRewardedAd type 0, which paused the continue timer before showing the ad.
        /// </summary>
        void StartPlayClose(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    GameManager.Instance2.StartPlay(true);
                    break;

                // A skipped or failed ad gives nothing: the countdown runs on and input comes back.
                case ShowResult.Skipped:
                case ShowResult.Failed:
                    GameManager.Instance2.continuetimer.on = true;
                    GameManager.Instance2.interactable = true;
                    break;
            }
        }

        /// <summary>
        /// Unlike StartPlayClose, a skip or failure here restores neither the continue timer nor
        /// input, so both stay as ShowAdAtWithFallback left them.
        /// </summary>
        void StartPlayCloseAlt(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    GameManager.GetInstance().StartPlay(true);
                    break;

                case ShowResult.Skipped:
                    break;

                case ShowResult.Failed:
                    break;
            }
        }
    }
}
