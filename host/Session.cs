/*
 * Drives one run of the game for Program. The constructor resets StandIn, seeds Unity's random
 * numbers, builds the scene and runs one frame. Run turns each command into input, a timed step, a
 * pause or a quit, and returns the Status line. Status reads the manager, the camera and every
 * Text, and keeps each Text's last shown string so later lines list only the texts that changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using ZALLEZO.CatchballBasket;

namespace Host
{
    /// <summary>
    /// One run of the game: the scene loaded, frames run on the commands given, and after each
    /// command one line read from what the game shows.
    /// </summary>
    public class Session
    {
        public readonly GameManager Game;
        /// <summary>
        /// Holds the string last printed for each Text component; a Text is printed again only when
        /// its string differs from this entry.
        /// </summary>
        private readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();

        /// <summary>Loads the scene; the stand-in's random numbers start from the seed.</summary>
        public Session(int seed)
        {
            StandIn.Reset();
            // The seed is set after the reset and before Build, so every random number drawn from
            // here on follows it, and a run with the same seed repeats.
            UnityEngine.Random.InitState(seed);
            Game = Scene.Build();
            StandIn.Frame();
        }

        public bool Quit => StandIn.HasQuit;

        /// <summary>Runs one command and returns the line that shows the game after it.</summary>
        public string Run(string command)
        {
            // Null separators split on any whitespace, and RemoveEmptyEntries drops runs of it, so
            // "  tap   Restart " gives [tap, Restart].
            string[] words = command.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // A blank line runs nothing and only reports.
            if (words.Length == 0) return Status();
            switch (words[0])
            {
                case "wait":
                    // "wait" with no number steps 0 seconds, since Number returns 0 for a missing
                    // word.
                    StandIn.Step(Number(words, 1));
                    break;
                case "tap":
                    if (!Tap(words)) return "no button " + string.Join(" ", words, 1, words.Length - 1) + " on the screen";
                    break;
                case "touch":
                    Input.TouchDown(Number(words, 1), Number(words, 2));
                    StandIn.Frame();
                    break;
                case "drag":
                    Input.TouchMove(Number(words, 1), Number(words, 2));
                    StandIn.Frame();
                    break;
                case "release":
                    Input.TouchUp();
                    StandIn.Frame();
                    break;
                case "key":
                    // Enum.TryParse is case-sensitive here, so "key Space" parses while "key
                    // space" does not. A missing key name also fails.
                    if (!Enum.TryParse(words.Length > 1 ? words[1] : "", out KeyCode key)) return "no key " + command;
                    Input.PressKey(key);
                    StandIn.Frame();
                    break;
                case "pause":
                    // Pausing runs no frame; resuming runs one, so the reply shows the game after
                    // it moves again.
                    StandIn.Pause(true);
                    break;
                case "resume":
                    StandIn.Pause(false);
                    StandIn.Frame();
                    break;
                case "quit":
                    // Pauses before quitting, so no frame runs after the quit; Program then stops
                    // on Quit.
                    StandIn.Pause(true);
                    StandIn.Quit();
                    break;
                default:
                    // Returns without a status line, so nothing runs for an unknown command.
                    return "unknown command: " + command;
            }
            return Status();
        }

        /// <summary>
        /// A missing word gives 0. A word that isn't a number makes float.Parse throw, and Run does
        /// not catch it.
        /// </summary>
        private static float Number(string[] words, int index) =>
            words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;

        /// <summary>Presses and releases the button with that id (for shop items, the one with that item index), where a finger can reach it.</summary>
        private bool Tap(string[] words)
        {
            if (words.Length < 2 || !Enum.TryParse(words[1], out FindComponent.ButtonId id)) return false;
            // The optional third word is an item index; int.Parse throws if it isn't a number.
            int? index = words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : (int?)null;
            foreach (UiButton button in StandIn.FindAll<UiButton>())
            {
                // A button is skipped if its id differs, if an index was given and doesn't match,
                // or if StandIn.Tap turns it down. The first one found that passes gets a frame
                // and ends the search.
                if (button.select != id || (index.HasValue && button.id != index.Value) || !StandIn.Tap(button.gameObject)) continue;
                StandIn.Frame();
                return true;
            }
            return false;
        }

        /// <summary>State, score, best, coins, the screen x of the basket and of what flies, and the texts that changed.</summary>
        public string Status()
        {
            var line = new StringBuilder();
            line.Append("state=").Append(StateName(Game.currentState))
                .Append(" score=").Append(Game.currScore)
                .Append(" best=").Append(Game.user.bestScore)
                .Append(" coins=").Append(Game.user.coin);
            Camera camera = Camera.main;
            // The basket's x is left out when there is no main camera or no controller yet.
            if (camera != null && Game.controller != null)
                line.Append(" basket=").Append(ScreenX(camera, Game.controller.transform));
            var flying = new List<string>();
            foreach (BasketBall ball in StandIn.FindAll<BasketBall>())
                if (ball.gameObject.activeInHierarchy) flying.Add("ball@" + ScreenX(camera, ball.transform));
            foreach (BonusCoin coin in StandIn.FindAll<BonusCoin>())
                if (coin.gameObject.activeInHierarchy) flying.Add(coin.select.ToString().ToLowerInvariant() + "@" + ScreenX(camera, coin.transform));
            if (flying.Count > 0) line.Append(" flying=").Append(string.Join(",", flying));
            foreach (Text text in StandIn.FindAll<Text>())
            {
                // A Text seen for the first time with an empty string is recorded but not printed.
                // One that had a string and becomes empty prints name="" once.
                if (shownTexts.TryGetValue(text, out string shown) && shown == text.text) continue;
                shownTexts[text] = text.text;
                if (text.text.Length > 0 || shown != null) line.Append(' ').Append(text.name).Append("=\"").Append(text.text).Append('"');
            }
            return line.ToString();
        }

        /// <summary>The state's own name: the game also knows each state under other names.</summary>
        public static string StateName(FindComponent.GameState state)
        {
            // Returns the name of the first public static field, in the order reflection returns
            // them, whose value equals state. Other names that share the value are not used.
            foreach (System.Reflection.FieldInfo field in typeof(FindComponent.GameState).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                if ((FindComponent.GameState)field.GetValue(null) == state) return field.Name;
            // Used only when no named field holds the value, so the number itself is printed.
            return state.ToString();
        }

        /// <summary>
        /// Returns the rounded screen-pixel x of the transform's world position, or "?" when there
        /// is no camera.
        /// </summary>
        private static string ScreenX(Camera camera, Transform t) =>
            camera == null ? "?" : Mathf.RoundToInt(camera.WorldToScreenPoint(t.position).x).ToString(CultureInfo.InvariantCulture);
    }
}
