/*
 * Counts down the wait between bonus games and shows the remaining time as hours, minutes and
 * seconds while the game is in the Init, Lobby or Setting state. CheckBonusGame compares the time
 * since the stored last free reward with the configured cooldown. If the cooldown has passed, it
 * marks the bonus as available; otherwise it starts the countdown with the seconds that are left.
 * Update then takes one second off per tick, and at zero it reloads the cooldown, asks for a save
 * and marks the bonus available. All shared state is read and written through
 * GameManager.Instance2.
 */
using System;
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public class BonusGameTimer : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the accessors below return null until a timer has awakened, and the
        /// last one to awaken replaces any earlier one.
        /// </summary>
        private static BonusGameTimer instance;
        /// <summary>
        /// Holds the remaining seconds while counting down, and is reloaded from the cooldown
        /// setting on each check and at zero.
        /// </summary>
        public float _rewardTime;
        public bool timerOn;

        /// <summary>
        /// Holds the part of a second gathered since the last tick.
        /// </summary>
        private float elapsed;

        public void CheckBonusGame()
        {
            // Nothing is recomputed while a bonus is already available.
            if (!GameManager.Instance2.bonusGameActive)
            {
                _rewardTime = GameManager.Instance2.gameSetting.bonusGameCoolTime;
                // DateTime.Parse throws on a string it cannot read; the time is written and read
                // in the invariant culture.
                DateTime lastTime = DateTime.Parse(GameManager.Instance2.user.freeRewardLastTime, System.Globalization.CultureInfo.InvariantCulture);
                TimeSpan timeSpan = DateTime.Now - lastTime;
                // Convert.ToInt32 rounds to nearest, and the check below uses the same rounded
                // seconds, so a countdown always starts from at least one second.
                int elapsedSeconds = Convert.ToInt32(timeSpan.TotalSeconds);
                // For example, with a 3600 s cooldown, 3700 elapsed seconds make the bonus
                // available, while 600 leave 3000 s (50 minutes) to count down.
                if (elapsedSeconds >= _rewardTime)
                {
                    GameManager.Instance2.bonusGameActive = true;
                    GameManager.Instance2.CheckBonusGameButton();
                }
                else
                {
                    timerOn = true;
                    _rewardTime -= elapsedSeconds;
                    GameManager.Instance2.bonusGameActive = false;
                    TimeSpan time = TimeSpan.FromSeconds(_rewardTime);
                    GameManager.Instance2.bonusGameTime.time.text = FormatTime(time);
                }
            }
        }

        /// <summary>
        /// Each of these forwards to CheckBonusGame with no change.
        /// </summary>
        public void RefreshBonusStateY() { CheckBonusGame(); }
        public void RefreshBonusStateF() { CheckBonusGame(); }
        public void RefreshBonusStateM() { CheckBonusGame(); }
        public void RefreshBonusStateK() { CheckBonusGame(); }
        public void RefreshBonusStateH() { CheckBonusGame(); }
        public void RefreshBonusStateAB() { CheckBonusGame(); }
        public void RefreshBonusStateB() { CheckBonusGame(); }
        public void RefreshBonusStateS() { CheckBonusGame(); }
        public void RefreshBonusStateD() { CheckBonusGame(); }

        /// <summary>
        /// Every accessor here returns the same static instance.
        /// </summary>
        public static BonusGameTimer Current => instance;
        public static BonusGameTimer GetInstanceA() => instance;
        public static BonusGameTimer GetInstanceB() => instance;
        public static BonusGameTimer GetInstanceD() => instance;
        public static BonusGameTimer GetInstanceE() => instance;
        public static BonusGameTimer GetInstanceH() => instance;
        public static BonusGameTimer GetInstanceN() => instance;
        public static BonusGameTimer GetInstanceO() => instance;
        public static BonusGameTimer GetInstanceP() => instance;

        private void Awake()
        {
            instance = this;
        }

        private void Update()
        {
            if (timerOn)
            {
                // The clamp caps a long frame at one second, so a stall yields a single decrement
                // rather than several.
                elapsed = Mathf.Clamp01(elapsed + Time.deltaTime);
                if (elapsed >= 1f)
                {
                    _rewardTime--;
                    TimeSpan time = TimeSpan.FromSeconds(_rewardTime);
                    // In any other state the countdown stops, and it only restarts when
                    // CheckBonusGame runs again and recomputes from the stored time.
                    if (GameManager.Instance2.currentState == FindComponent.GameState.Init || GameManager.Instance2.currentState == FindComponent.GameState.Lobby || GameManager.Instance2.currentState == FindComponent.GameState.Setting)
                    {
                        GameManager.Instance2.bonusGameTime.time.text = FormatTime(time);
                    }
                    else
                    {
                        timerOn = false;
                    }
                    // A remaining count of 1 drops to 0 here, gives exactly zero seconds, and ends
                    // the countdown.
                    if (time.TotalSeconds == 0.0)
                    {
                        _rewardTime = GameManager.Instance2.gameSetting.bonusGameCoolTime;
                        GameManager.Instance2.save = true;
                        GameManager.Instance2.bonusGameActive = true;
                        GameManager.Instance2.CheckBonusGameButton();
                        timerOn = false;
                    }
                    // Reset so that the next decrement waits for another full second.
                    elapsed = 0f;
                }
            }
        }

        /// <summary>
        /// Marks the bonus as available at once, without changing the countdown.
        /// </summary>
        public void On()
        {
            GameManager.Instance2.bonusGameActive = true;
            GameManager.Instance2.CheckBonusGameButton();
        }

        private string FormatTime(TimeSpan time)
        {
            // Only the Hours, Minutes and Seconds parts are used, so 90000 s (one day and one
            // hour) shows 1 as its hours.
            return GameManager.Instance2.TimeToString(time.Hours) + separator + GameManager.Instance2.TimeToString(time.Minutes) + separator + GameManager.Instance2.TimeToString(time.Seconds);
        }

        private readonly string separator = ":";
    }
}
