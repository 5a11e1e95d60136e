/*
 * Builds the ball and stand item lists in the interface and prepares saved user settings, both as
 * coroutines. SetupContents adds a random-ball entry under the Balls container, then fills
 * ballArray and standArray through CreateItemButtons using the user's unlock lists. SetUpSettings
 * writes first-run defaults or reconciles saved unlock lists, then applies quality settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZALLEZO.CatchballBasket
{
    public partial class GameManager : GameProperties, IGameCallbacks, ITweenListener
    {
        // Names this part uses for the interface objects that GameProperties finds at setup.
        Transform BallContents => contentBalls.GroupRect;
        RectTransform randomArea;
        FindComponent.TwoRendererFader[] ballArray;
        Transform StandContents => contentStands.GroupRect;
        FindComponent.TwoRendererFader[] standArray;

        IEnumerator SetupContents()
        {
            var parent = FindComponent.GetComponentOf<RectTransform>(BallContents.Find("Balls"));
            var randomPrefab = Resources.Load("Prefabs/Contents_BallRandom") as GameObject;
            var randomContent = Instantiate(randomPrefab, parent).transform;

            randomArea = FindComponent.GetComponentOf<RectTransform>(randomContent);

            var contentPrefab = Resources.Load("Prefabs/Contents_Ball") as GameObject;
            // Sized to balls, so each slot lines up by index with one ball.
            ballArray = new FindComponent.TwoRendererFader[balls.Length];

            CreateItemButtons(user.unlockBall, balls, ballArray, contentPrefab, parent);

            parent = FindComponent.GetComponentOf<RectTransform>(StandContents.Find("Stands"));
            contentPrefab = Resources.Load("Prefabs/Contents_Stand") as GameObject;
            standArray = new FindComponent.TwoRendererFader[stands.Length];

            CreateItemButtons(user.unlockStand, stands, standArray, contentPrefab, parent);

            // All work runs before this single yield, so the coroutine finishes after one frame.
            yield return null;
        }

        public IEnumerator SetUpSettings()
        {
            // The flag is set inside this block, so defaults are written once; later runs take the
            // else path.
            if (!user.hasInitiliazed)
            {
                bonusGameActive = true;
                user.option = new bool[2];
                user.option[0] = user.option[1] = true;
                user.hasInitiliazed = true;
                // Invariant culture keeps the stored timestamp format independent of device
                // locale; both fields get the same instant.
                user.saveLastTime = user.freeRewardLastTime = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
                InitUnlockedItems();
            }
            else
            {
                // Saved unlock lists are checked against the current item counts.
                FillUnlockFlags(balls.Length, user.unlockBall.Count, balls, user.unlockBall);
                FillUnlockFlags(stands.Length, user.unlockStand.Count, stands, user.unlockStand);
            }

            ApplyQualitySettings();
            yield return null;
        }
    }
}
