using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ZALLEZO.CatchballBasket;

namespace Host
{
    /// <summary>
    /// The game's scene as the engine would load it: the root objects with the game's components,
    /// and the inspector values the code reads and gives no default for. What nothing here makes
    /// (the canvas's elements, the prefabs' insides) the stand-in engine gives as blank
    /// placeholders; this sets only what a blank can't give: tags, layers, children that are
    /// counted, button ids and the catalogue.
    /// </summary>
    public static class Scene
    {
        /// <summary>Balls move on layer 9 while rising and on layer 8 once they fall; the basket's parts are on layer 10.</summary>
        const int RisingLayer = 9, BasketLayer = 10;

        static readonly FindComponent.ContentRank[] BallRanks =
        {
            FindComponent.ContentRank.Common, FindComponent.ContentRank.Common, FindComponent.ContentRank.Common,
            FindComponent.ContentRank.Rare, FindComponent.ContentRank.Rare, FindComponent.ContentRank.Epic
        };

        static readonly FindComponent.ContentRank[] StandRanks =
        {
            FindComponent.ContentRank.Common, FindComponent.ContentRank.Rare, FindComponent.ContentRank.Epic
        };

        /// <summary>Where each button sits in the canvas, and which button it is.</summary>
        static readonly (string path, FindComponent.ButtonId id)[] Buttons =
        {
            ("Canvas/Canvas_Button/FirstMenu/Button_Setting", FindComponent.ButtonId.Setting),
            ("Canvas/Canvas_Button/FirstMenu/Button_Custom", FindComponent.ButtonId.Custom),
            ("Canvas/Canvas_Button/FirstMenu/Button_Leaderboard", FindComponent.ButtonId.Leaderboard),
            ("Canvas/Canvas_Button/FirstMenu/Button_BonusGame", FindComponent.ButtonId.BonusGame),
            ("Canvas/Canvas_Button/SubButton/Button_Day", FindComponent.ButtonId.Day),
            ("Canvas/Canvas_Button/SubButton/Button_Sound", FindComponent.ButtonId.Sound),
            ("Canvas/Canvas_Button/SubButton/Button_Rate", FindComponent.ButtonId.Rate),
            ("Canvas/Canvas_Custom/Customize/Button_Restore", FindComponent.ButtonId.Restore),
            ("Canvas/Canvas_Button/EndMenu/EndFuncButton/Button_RemoveAds", FindComponent.ButtonId.RemoveAds),
            ("Canvas/Canvas_Button/EndMenu/EndFuncButton/Button_RewardAds", FindComponent.ButtonId.RewardAds1),
            ("Canvas/Canvas_Button/EndMenu/EndFuncButton/Button_Share", FindComponent.ButtonId.Share),
            ("Canvas/Canvas_Button/EndMenu/EndFuncButton/Button_RewardRate", FindComponent.ButtonId.RewardRate),
            ("Canvas/Canvas_Button/EndMenu/Button_Restart", FindComponent.ButtonId.Restart),
            ("Canvas/Canvas_Button/EndMenu/Button_RewardAds", FindComponent.ButtonId.RewardAds2),
            ("Canvas/Canvas_Button/EndMenu/Button_Ads", FindComponent.ButtonId.ExternalAds),
            ("Canvas/Canvas_Continue/Button_Continue", FindComponent.ButtonId.Continue),
            ("Canvas/Canvas_Continue/Button_NoThanks", FindComponent.ButtonId.ContinueEnd),
            ("Canvas/Canvas_Custom/Customize/TapButton_Ball", FindComponent.ButtonId.TapBall),
            ("Canvas/Canvas_Custom/Customize/TapButton_Stand", FindComponent.ButtonId.TapStand),
            ("Canvas/Canvas_Custom/Customize/Button_Back", FindComponent.ButtonId.Back),
        };

        public static GameManager Build()
        {
            Application.targetFrameRate = 60;
            Physics2D.IgnoreLayerCollision(RisingLayer, BasketLayer);

            BuildCanvas();
            BuildPrefabs();

            var camRoot = new GameObject("CamRoot");
            camRoot.transform.position = new Vector3(0f, 6f, 0f);
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.orthographicSize = 6f;
            camera.transform.SetParent(camRoot.transform, false);
            camera.transform.localPosition = new Vector3(0f, 0f, -10f);

            GameObject managerObject = new GameObject("GameManager");
            managerObject.AddComponent<AudioSource>();
            managerObject.AddComponent<AudioSource>();
            var audio = managerObject.AddComponent<AudioManager>();
            audio.audioclips = new AudioClip[14];
            for (int i = 0; i < audio.audioclips.Length; i++) audio.audioclips[i] = new AudioClip { name = "Sound" + i };
            managerObject.AddComponent<UnityAdsManager>();
            managerObject.AddComponent<InAppPurchaser>();
            managerObject.AddComponent<BonusGameTimer>();

            BuildBasket();
            BuildSpawner();
            ContinueTimer continueTimer = StandIn.Placeholder("Canvas/Canvas_Continue").AddComponent<ContinueTimer>();
            continueTimer.continueTime = 5f;
            continueTimer.anim = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            BuildScenery(out Transform sun, out Transform moon, out GameObject star);

            GameManager manager = managerObject.AddComponent<GameManager>();
            manager.user = new FindComponent.User();
            manager.gameSetting = new FindComponent.GameSetting
            {
                bonusGameCoolTime = 600,
                bonusGameCoinCount = 10,
                dayColor = new FindComponent.DayColor
                {
                    textDay = new Color(0.2f, 0.2f, 0.3f),
                    textNight = new Color(0.9f, 0.9f, 1f),
                    cloudDay = Color.white,
                    cloudNight = new Color(0.35f, 0.35f, 0.5f),
                    goalNight = new Color(0.6f, 0.6f, 0.8f),
                    skyDay = new Color(0.55f, 0.8f, 1f),
                    skyNight = new Color(0.05f, 0.07f, 0.2f),
                    scoreDay = new Color(1f, 0.55f, 0.1f),
                    scoreNight = new Color(1f, 0.9f, 0.3f),
                    fxNighit = new Color(0.7f, 0.7f, 0.9f),
                },
            };
            manager.balls = Catalogue("Ball", BallRanks, null);
            manager.stands = Catalogue("Stand", StandRanks, MakeStand);
            manager.star = star;
            manager.sun = sun;
            manager.moon = moon;
            manager.cloudM = new Material("Cloud");
            manager.goalM = new Material("Goal");
            manager.uiM = new Material("UI");
            manager.titleAnim = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.7f, 1.1f), new Keyframe(1f, 1f));
            GameObject logo = StandIn.Placeholder("Canvas/Canvas_Logo");
            manager.logo = logo.AddComponent<Logo>();
            return manager;
        }

        static void BuildCanvas()
        {
            GameObject canvas = StandIn.Placeholder("Canvas");
            canvas.AddComponent<CanvasScaler>();
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(720f, 1280f);
            // Children that the set-up counts: one toggle per main-menu button, one per settings
            // button (day and night, sound, and the one always on), one per coin pop-up.
            foreach ((string path, FindComponent.ButtonId id) in Buttons)
            {
                UiButton button = StandIn.Placeholder(path).AddComponent<UiButton>();
                button.select = id;
            }
            for (int i = 0; i < 3; i++) StandIn.Placeholder("Canvas/Canvas_Fx/Fx_Score/Fx_AddCoinRoot/Fx_AddCoin" + i);
            // The promo video on the result screen; its clip is set before it wakes.
            GameObject promo = StandIn.Placeholder("Canvas/Canvas_Button/EndMenu/Button_Ads/Mask/RawImage_Ads");
            promo.SetActive(false);
            promo.AddComponent<AdsMovie>().video = new UnityEngine.Video.VideoClip { name = "Promo" };
            promo.SetActive(true);
            // The coin icons that fly to the coin counter, and how many coins each brings.
            foreach ((string name, int coins) in new[] { ("Fx_1Coin", 1), ("Fx_3Coin", 3) })
            {
                FxCoinTrail trail = StandIn.Placeholder("Canvas/Canvas_Fx/" + name).AddComponent<FxCoinTrail>();
                trail.coin = coins;
                trail.anim = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            }
            // The day and sound buttons each show one of two icons: child 0 when the option is on
            // (day, sound on), child 1 when it is off.
            foreach (string toggle in new[] { "Button_Day", "Button_Sound" })
                foreach (string icon in new[] { "Icon_On", "Icon_Off" })
                    StandIn.Placeholder("Canvas/Canvas_Button/SubButton/" + toggle + "/" + icon);
        }

        static void BuildPrefabs()
        {
            var ball = (GameObject)Resources.Load("Prefabs/Play_Ball");
            // Child 0 is the ball's picture, whose material the sun shades; child 1 its trail.
            ball.transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>().sharedMaterial = new Material("Ball");
            Body(ball, "BasketBall", 0.25f).AddComponent<BasketBall>().shadow = new Color(0.4f, 0.4f, 0.4f);
            ball.AddComponent<AudioSource>();

            var coin = (GameObject)Resources.Load("Prefabs/Play_BonusCoin");
            Body(coin, "BonusCoin", 0.25f).AddComponent<BonusCoin>().select = BonusCoin.BonusCoinKind.Coin;

            var star = (GameObject)Resources.Load("Prefabs/Play_BonusStar");
            Body(star, "BonusStar", 0.3f).AddComponent<BonusCoin>().select = BonusCoin.BonusCoinKind.Star;

            FxCoinParticle shower = ((GameObject)Resources.Load("Prefabs/Fx_CoinParticle")).AddComponent<FxCoinParticle>();
            shower.time = 1f;
            shower.anim = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            ((GameObject)Resources.Load("Prefabs/Contents_Ball")).AddComponent<UiButton>().select = FindComponent.ButtonId.ContentsBall;
            ((GameObject)Resources.Load("Prefabs/Contents_BallRandom")).AddComponent<UiButton>().select = FindComponent.ButtonId.ContentsBall;
            ((GameObject)Resources.Load("Prefabs/Contents_Stand")).AddComponent<UiButton>().select = FindComponent.ButtonId.ContentsStand;
        }

        /// <summary>A thrown piece: a tagged body with a round collider, rising on its layer.</summary>
        static GameObject Body(GameObject prefab, string tag, float radius)
        {
            prefab.tag = tag;
            prefab.layer = RisingLayer;
            prefab.AddComponent<Rigidbody2D>();
            prefab.AddComponent<CircleCollider2D>().radius = radius;
            return prefab;
        }

        static void BuildBasket()
        {
            GameObject basket = new GameObject("Basket");
            basket.layer = BasketLayer;
            basket.transform.position = new Vector3(0f, 2f, 0f);
            Controller controller = basket.AddComponent<Controller>();
            controller.fxRing = new GameObject("Fx_Ring");
            controller.fxRing.transform.SetParent(basket.transform, false);
            controller.fxHit = new GameObject("Fx_Hit").transform;

            GameObject goal = new GameObject("Goal");
            goal.layer = BasketLayer;
            goal.transform.SetParent(basket.transform, false);
            BoxCollider2D goalArea = goal.AddComponent<BoxCollider2D>();
            goalArea.isTrigger = true;
            goalArea.size = new Vector2(0.7f, 0.3f);
            goal.AddComponent<GoalTrigger>();

            foreach (float x in new[] { -0.55f, 0.55f })
            {
                GameObject rim = new GameObject("Rim");
                rim.layer = BasketLayer;
                rim.transform.SetParent(basket.transform, false);
                rim.transform.localPosition = new Vector3(x, 0.2f, 0f);
                rim.AddComponent<CircleCollider2D>().radius = 0.08f;
                rim.AddComponent<BasketCollider>();
            }
        }

        static void BuildSpawner()
        {
            GameObject spawnerObject = new GameObject("BallSpawner");
            BallSpawner spawner = spawnerObject.AddComponent<BallSpawner>();
            spawner.target = new GameObject("SpawnTarget").transform;
            spawner.fxDust = new GameObject("Fx_Dust").AddComponent<ParticleSystem>();
            SetPool(spawner, "ball", 3);
            SetPool(spawner, "bonusCoin", 10);
        }

        /// <summary>The pool sizes are private inspector values of the spawner.</summary>
        static void SetPool(BallSpawner spawner, string field, int count)
        {
            FieldInfo pool = typeof(BallSpawner).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
            object value = pool.GetValue(spawner);
            value.GetType().GetField("count").SetValue(value, count);
            pool.SetValue(spawner, value);
        }

        static void BuildScenery(out Transform sun, out Transform moon, out GameObject star)
        {
            sun = new GameObject("Sun").transform;
            sun.position = new Vector3(-0.93f, 35.5f, 0f);
            CircleCollider2D sunArea = sun.gameObject.AddComponent<CircleCollider2D>();
            sunArea.isTrigger = true;
            sunArea.radius = 2f;
            sun.gameObject.AddComponent<SunTrigger>();
            moon = new GameObject("Moon").transform;
            moon.position = new Vector3(0.93f, 35.5f, 0f);
            star = new GameObject("Stars");

            foreach (Vector2 at in new[] { new Vector2(-2f, 8f), new Vector2(1.5f, 10f), new Vector2(-0.5f, 14f) })
            {
                GameObject cloud = new GameObject("Cloud");
                cloud.transform.position = at;
                cloud.AddComponent<CloudAnimation>();
            }

            foreach ((string name, int value, Vector2 at) in new[] { ("1Coin", 1, new Vector2(-1f, 5f)), ("3Coin", 3, new Vector2(1f, 7f)) })
            {
                GameObject coin = new GameObject(name);
                coin.transform.position = at;
                CircleCollider2D area = coin.AddComponent<CircleCollider2D>();
                area.isTrigger = true;
                area.radius = 0.3f;
                coin.AddComponent<CoinTrigger>().coin = value;
            }
        }

        static FindComponent.Content[] Catalogue(string kind, FindComponent.ContentRank[] ranks, System.Func<int, FindComponent.ContentRank, Stand> makeStand)
        {
            var contents = new FindComponent.Content[ranks.Length];
            for (int i = 0; i < ranks.Length; i++)
            {
                contents[i] = new FindComponent.Content
                {
                    rank = ranks[i],
                    unlock = i == 0,
                    icon = new Sprite { name = kind + i + "Icon" },
                    gameSprite = new Sprite { name = kind + i },
                    audioClip = new AudioClip { name = kind + i + "Hit" },
                    fxClip = new AudioClip { name = kind + i + "Shot" },
                    stand = makeStand?.Invoke(i, ranks[i]),
                };
            }
            return contents;
        }

        /// <summary>A stand prefab: its net parts are found by path when it wakes.</summary>
        static Stand MakeStand(int index, FindComponent.ContentRank rank)
        {
            var prefab = (GameObject)Resources.Load("Stands/Stand" + index);
            prefab.transform.Find("Stand/Net/Root");
            prefab.transform.Find("Net_SpringDummy").gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            Stand stand = prefab.AddComponent<Stand>();
            stand.select = rank;
            return stand;
        }
    }
}
