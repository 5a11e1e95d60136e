/*
 * Launches pooled basketballs, bonus coins and a single bonus star along arcs between four
 * horizontal lanes. Init must run first: it builds the inactive pools under the game manager's
 * ball container and works out each lane's x range. SpawnBasketBall and SpawnBonusCoin then pick a
 * lane pair from level and place this spawner and the target in those lanes. They compute a launch
 * velocity and schedule a launcher method by name with Invoke. Each launcher activates the first
 * inactive pooled object and shoots it using the shared launchVelocity and half of reachTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public class BallSpawner : MonoBehaviour
    {
        [SerializeField] private Ball ball;
        [SerializeField] private Coin bonusCoin;
        public Transform target;
        public ParticleSystem fxDust;
        /// <summary>
        /// There is only one star, so SpawnBonusStar2 skips its launch while the star is still
        /// active.
        /// </summary>
        [SerializeField] private BonusCoin bonusStar;

        /// <summary>
        /// Written by each spawn call and read later, when the invoked launcher fires. A spawn
        /// computed before a pending launch fires replaces the values that launch will use.
        /// </summary>
        private Vector2 launchVelocity;

        public float reachTime;
        /// <summary>
        /// SpawnBasketBall reads this as it stands. The bonus spawns overwrite it with their own
        /// random heights.
        /// </summary>
        public float height;
        /// <summary>
        /// Z position given to launched objects. SpawnBasketBall sets it to 0 only for multi-goal
        /// spawns; otherwise the last value stays.
        /// </summary>
        private float spawn_pos_z;
        public float delay;

        /// <summary>
        /// In each entry, start is the launch lane and length is the target lane, both indexes into
        /// spawnPos; length is not a length. Entries 0-5 join neighbouring lanes, while entries
        /// 6-11 join lanes two or three apart.
        /// </summary>
        public RangeInt[] level = new RangeInt[]
        {
            new RangeInt(0,1), new RangeInt(1,0), new RangeInt(1,2), new RangeInt(2,1), new RangeInt(2,3), new RangeInt(3,2),
            new RangeInt(0,2), new RangeInt(1,3), new RangeInt(2,0), new RangeInt(3,1), new RangeInt(0,3), new RangeInt(3,0),
        };

        /// <summary>
        /// Each element holds the minimum (x) and maximum (y) world x of one lane, not a position.
        /// </summary>
        public Vector2[] spawnPos;

        public delegate void SpawnCallback();

        public IEnumerator Init()
        {
            delay = GameManager.Instance2.gameSetting.setStepTime;

            // Pinning the container to the spawner's origin makes any pooled object still parented
            // there start from the spawner's current position.
            GameManager.Instance2.ballContainerT.parent = transform;
            GameManager.Instance2.ballContainerT.localPosition = Vector2.zero;

            GameObject prefab = Resources.Load("Prefabs/Play_Ball") as GameObject;
            ball.basketball = new BasketBall[ball.count];
            for (int i = 0; i < ball.count; i++)
            {
                ball.basketball[i] = Instantiate(prefab, GameManager.Instance2.ballContainerT).GetComponent<BasketBall>();
                ball.basketball[i].ballTransform.localPosition = Vector2.zero;
                ball.basketball[i].gameObject.SetActive(false);
            }

            prefab = Resources.Load("Prefabs/Play_BonusCoin") as GameObject;
            bonusCoin.bonusCoin = new BonusCoin[bonusCoin.count];
            for (int i = 0; i < bonusCoin.count; i++)
            {
                bonusCoin.bonusCoin[i] = Instantiate(prefab, GameManager.Instance2.ballContainerT).GetComponent<BonusCoin>();
                bonusCoin.bonusCoin[i].cachedTransform.localPosition = Vector2.zero;
                bonusCoin.bonusCoin[i].gameObject.SetActive(false);
            }

            prefab = Resources.Load("Prefabs/Play_BonusStar") as GameObject;
            bonusStar = Instantiate(prefab, GameManager.Instance2.ballContainerT).GetComponent<BonusCoin>();
            bonusStar.cachedTransform.localPosition = Vector2.zero;
            bonusStar.gameObject.SetActive(false);

            // The lanes split -2.35..2.35 into four 1.175-wide strips, each narrowed by 0.25 at
            // both ends. Lane 0 becomes (-2.1, -1.425) and lane 3 becomes (1.425, 2.1).
            float spawnPosMinX = -2.35f;
            float spawnDiff = Mathf.Abs(spawnPosMinX * 2) / 4;
            float spawnRndMargin = 0.25f;

            spawnPos = new Vector2[4];
            for (int i = 0; i < spawnPos.Length; i++)
            {
                spawnPos[i] = new Vector2(spawnPosMinX + spawnDiff * i + spawnRndMargin, spawnPosMinX + spawnDiff * i + spawnDiff - spawnRndMargin);
            }

            yield return null;
        }

        public IEnumerator LoadRoutine() { return Init(); }
        public IEnumerator LoadRoutineB() { return Init(); }
        public IEnumerator LoadRoutineC() { return Init(); }
        public IEnumerator LoadRoutineD() { return Init(); }

        /// <summary>
        /// Only the method's name reaches MonoBehaviour.Invoke, so the callback must be a method of
        /// this component; its target object is ignored.
        /// </summary>
        public void Invoke(SpawnCallback callback, float time)
        {
            base.Invoke(callback.Method.Name, time);
        }

        public void SpawnBonusCoin()
        {
            // Gaps shrink by 0.1 per item down to 0.55. With three items, coins fire at 1.3 and
            // 2.4 and the star fires at 3.7.
            float delayTime = 1.3f;
            float totalTime = 0f;

            for (int i = 0; i < GameManager.Instance2.gameSetting.bonusGameCoinCount; i++)
            {
                // The last scheduled item is always the star, with a 1.4 offset instead of the
                // current gap. A count of 1 schedules only the star.
                if(i == GameManager.Instance2.gameSetting.bonusGameCoinCount - 1)
                    Invoke(nameof(SpawnBonusStar2), totalTime + 1.4f);
                else
                    Invoke(nameof(SpawnStarBall), totalTime + delayTime);

                delayTime = Mathf.Clamp(delayTime - 0.1f, 0.55f, 1.3f);
                totalTime += delayTime;
            }
        }

        public void StartBonusSpawn() { SpawnBonusCoin(); }
        public void ResetChildren() { SpawnBonusCoin(); }
        public void Continue() { SpawnBonusCoin(); }

        void SpawnBonusStar2()
        {
            height = UnityEngine.Random.Range(6f, 7f);
            // With gravity.y of -9.81 and a height of 6, hTemp is about 9.79 and reachTime about
            // 3.13. The launched object receives half of that.
            float hTemp = height / (0.0625f * Mathf.Abs(UnityEngine.Physics2D.gravity.y));
            reachTime = Mathf.Sqrt(hTemp);

            SetPos_Level(level[UnityEngine.Random.Range(0, level.Length)]);
            launchVelocity = LaunchPhysics.CalculateLaunchVelocity(transform.position, target.position, reachTime);

            AudioManager.Instance.PlayOneShot(12);
            // The lanes, velocity and sound are still chosen and played when the star is already
            // in flight.
            if (!bonusStar.gameObject.activeInHierarchy)
            {
                bonusStar.enabled = true;
                bonusStar.cachedTransform.parent = null;
                bonusStar.cachedTransform.position = new Vector3(bonusStar.cachedTransform.position.x, bonusStar.cachedTransform.position.y, spawn_pos_z);
                bonusStar.gameObject.SetActive(true);
                bonusStar.reachTime = reachTime * 0.5f;
                bonusStar.Shoot(launchVelocity);
            }
        }

        void SpawnStarBall()
        {
            height = UnityEngine.Random.Range(4.2f, 5.2f);
            float hTemp = height / (0.0625f * Mathf.Abs(UnityEngine.Physics2D.gravity.y));
            reachTime = Mathf.Sqrt(hTemp);

            SetPos_Level(level[UnityEngine.Random.Range(0, level.Length)]);
            launchVelocity = LaunchPhysics.CalculateLaunchVelocity(transform.position, target.position, reachTime);

            AudioManager.Instance.PlayOneShot(1);
            // The first inactive coin is launched. If every coin is active, nothing is launched,
            // though the sound has already played.
            for (int i = 0; i < bonusCoin.bonusCoin.Length; i++)
            {
                if (!bonusCoin.bonusCoin[i].gameObject.activeInHierarchy)
                {
                    bonusCoin.bonusCoin[i].enabled = true;
                    bonusCoin.bonusCoin[i].cachedTransform.parent = null;
                    bonusCoin.bonusCoin[i].cachedTransform.position = new Vector3( bonusCoin.bonusCoin[i].cachedTransform.position.x, bonusCoin.bonusCoin[i].cachedTransform.position.y, spawn_pos_z);
                    bonusCoin.bonusCoin[i].gameObject.SetActive(true);
                    bonusCoin.bonusCoin[i].reachTime = reachTime * 0.5f;
                    bonusCoin.bonusCoin[i].Shoot(launchVelocity);
                    return;
                }
            }
        }

        public void SpawnBasketBall(int goalCount)
        {
            // Replaced on every spawn, sized to goalCount.
            GameManager.Instance2.goal = new bool[goalCount];

            // Uses the current height field, which the bonus spawns may have changed.
            float hTemp = height / (0.0625f * Mathf.Abs(UnityEngine.Physics2D.gravity.y));
            reachTime = Mathf.Sqrt(hTemp);

            RangeInt levelRange = new RangeInt();
            if (GameManager.Instance2.currScore <= 10)
                levelRange = new RangeInt(0,6);
            else if (GameManager.Instance2.currScore <= 20)
                levelRange = new RangeInt(0, 10);
            else if (GameManager.Instance2.currScore <= 40)
                levelRange = new RangeInt(6, 10);
            else
                levelRange = new RangeInt(6, 12);
            // Random.Range with ints excludes the upper bound, so levelRange.length acts as an exclusive
            // end index into level. At a score of 10 or less only the one-lane entries 0-5 are
            // used; above 40 only the wider entries 6-11.
            SetPos_Level(level[UnityEngine.Random.Range(levelRange.start, levelRange.length)]);
            launchVelocity = LaunchPhysics.CalculateLaunchVelocity(transform.position, target.position, reachTime);

            // A single-goal spawn becomes the tracked ball and counts toward currBallCount. It
            // waits setStepTime, while other spawns wait delay, which Init sets to the same
            // setting.
            if (goalCount <= 1)
            {
                Invoke(nameof(SetBasketBall_Level4), GameManager.Instance2.gameSetting.setStepTime);
                GameManager.Instance2.currBallCount++;
            }
            else
            {
                spawn_pos_z = 0f;
                Invoke(nameof(SetBasketBall_Level0), delay);
            }
        }

        public void Spawn(int goalCount) { SpawnBasketBall(goalCount); }
        public void SpawnAlt(int goalCount) { SpawnBasketBall(goalCount); }
        public void SetSpawnCount(int goalCount) { SpawnBasketBall(goalCount); }
        public void SpawnHigh(int goalCount) { SpawnBasketBall(goalCount); }
        public void SpawnHighAlt(int goalCount) { SpawnBasketBall(goalCount); }
        public void SpawnHighBall(int goalCount) { SpawnBasketBall(goalCount); }
        void SetPos_Level(RangeInt lanes)
        {
            // Assigning a Vector2 puts both points at y = 0 and z = 0. The velocity is computed
            // from these two points immediately afterwards.
            transform.position = new Vector2(UnityEngine.Random.Range(spawnPos[lanes.start].x, spawnPos[lanes.start].y), 0);
            target.position = new Vector2(UnityEngine.Random.Range(spawnPos[lanes.length].x, spawnPos[lanes.length].y), 0);
        }

        void SetBasketBall_Level0()
        {
            AudioManager.Instance.PlayOneShot(0);
            // Takes the first inactive ball in pool order. When all balls are active, no ball is
            // launched.
            for (int i = 0; i < ball.basketball.Length; i++)
            {
                if (!ball.basketball[i].gameObject.activeInHierarchy)
                {
                    // Detaching makes the ball move in world space, independent of the spawner's
                    // later moves. Its x and y stay wherever it currently sits.
                    ball.basketball[i].ballTransform.parent = null;
                    ball.basketball[i].ballTransform.position = new Vector3(ball.basketball[i].ballTransform.position.x, ball.basketball[i].ballTransform.position.y, spawn_pos_z);
                    ball.basketball[i].gameObject.SetActive(true);
                    ball.basketball[i].reachTime = reachTime * 0.5f;
                    ball.basketball[i].Shot(launchVelocity);
                    break;
                }
            }
        }

        void SetBasketBall_Level4()
        {
            // Highball launches use sound 10 and turn on the dust effect; other launches use sound
            // 0.
            AudioManager.Instance.PlayOneShot(GameManager.Instance2.highball ? 10 : 0);
            if (GameManager.Instance2.highball)
                fxDust.gameObject.SetActive(true);

            for (int i = 0; i < ball.basketball.Length; i++)
            {
                if (!ball.basketball[i].gameObject.activeInHierarchy)
                {
                    // Records which ball the game manager should follow before it is launched.
                    GameManager.Instance2.trackingBall = ball.basketball[i];
                    ball.basketball[i].ballTransform.parent = null;
                    ball.basketball[i].ballTransform.position = new Vector3(ball.basketball[i].ballTransform.position.x, ball.basketball[i].ballTransform.position.y, spawn_pos_z);
                    ball.basketball[i].gameObject.SetActive(true);
                    ball.basketball[i].reachTime = reachTime * 0.5f;
                    ball.basketball[i].Shot(launchVelocity);
                    break;
                }
            }
        }

        /// <summary>
        /// Applies the skin to every pooled ball, active or not. It relies on Init having filled
        /// the pool.
        /// </summary>
        public void ChangeSkin(int id)
        {
            for (int i = 0; i < ball.basketball.Length; i++)
            {
                ball.basketball[i].ChangeSkin(id);
            }
        }

        public void Set(int id) { ChangeSkin(id); }
        public void SpawnBall(int id) { ChangeSkin(id); }
        public void ShowRandomBall(int id) { ChangeSkin(id); }
        public void ShowRandomBallB(int id) { ChangeSkin(id); }
        public void ShowRandomBallC(int id) { ChangeSkin(id); }
        public void ShowRandomBallD(int id) { ChangeSkin(id); }
        /// <summary>
        /// count, set in the inspector, fixes the pool size; Init replaces the array with that many
        /// new instances.
        /// </summary>
        [Serializable]
        struct Ball
        {
            public int count;
            public BasketBall[] basketball;
        }
        [Serializable]
        struct Coin
        {
            public int count;
            public BonusCoin[] bonusCoin;
        }
    }
}
