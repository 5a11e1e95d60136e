/*
 * Drives a launched game session through the bonus round with text commands and checks the
 * cooldown that gates it. Each test gets a Session from Launch.ToLobby, sends tap, wait, touch and
 * quit commands through Run, and reads GameManager fields and the bonus button's countdown label.
 * Tests that launch twice on one folder rely on the second session loading what the first one
 * saved.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;
using ZALLEZO.CatchballBasket;

public class BonusGameTests
{
    [Fact]
    public void WithTheCooldownPassedTheBonusGamePaysWhatWasCaughtAndTheButtonThenCountsDown()
    {
        Session session = Launch.ToLobby();
        GameManager game = session.Game;
        game.user.coin = 7;

        session.Run("tap BonusGame");
        Assert.Equal(FindComponent.GameState.BonusGame, game.currentState);
        float highestCamera = PlayUntilTheResult(session);
        int caught = game.currBonusCoin;
        // Both must hold: the steering in PlayUntilTheResult has to catch more than ten pieces,
        // and the camera has to climb above y = 7.
        Assert.True(caught > 10, "caught " + caught);
        Assert.True(highestCamera > 7f, "the camera stayed at " + highestCamera);

        session.Run("wait 5");
        Assert.Equal(FindComponent.GameState.Lobby, game.currentState);
        Assert.Equal(7 + caught, game.user.coin);
        Assert.False(game.bonusGameActive);
        TimeSpan left = TimeLeft(game);
        Assert.InRange(left, TimeSpan.FromMinutes(9), TimeSpan.FromMinutes(10));

        session.Run("wait 3");
        // The label is read again after 3 seconds, so it must have dropped while the lobby was
        // showing.
        Assert.True(TimeLeft(game) < left, "the countdown stopped in the lobby");
    }

    [Fact]
    public void WithTheCooldownNotPassedTheButtonShowsTheTimeLeftAndTheGameDoesNotStart()
    {
        string folder = Launch.NewFolder();
        Session first = Launch.ToLobby(folder);
        // Setting the time 100 s back means the 490–500 s window assumes a cooldown of about 600
        // s, with up to 10 s of slack for startup; quitting lets this session save before the
        // second launch reads the folder.
        first.Game.user.freeRewardLastTime = DateTime.Now.AddSeconds(-100).ToString(CultureInfo.InvariantCulture);
        first.Run("quit");

        Session session = Launch.ToLobby(folder);
        GameManager game = session.Game;
        Assert.InRange(TimeLeft(game), TimeSpan.FromSeconds(490), TimeSpan.FromSeconds(500));

        session.Run("tap BonusGame");
        string line = session.Run("wait 3");
        Assert.Equal(FindComponent.GameState.Lobby, game.currentState);
        // If no "flying=" appears in the wait output, no bonus pieces were launched.
        Assert.DoesNotContain("flying=", line);
    }

    [Fact]
    public void ACooldownWithinHalfASecondOfItsEndMakesTheBonusAvailable()
    {
        Session session = Launch.ToLobby();
        GameManager game = session.Game;
        game.bonusGameActive = false;
        // This places the end of the cooldown 0.3 s from now, which is within the half second the
        // test name allows.
        game.user.freeRewardLastTime = DateTime.Now.AddSeconds(0.3 - game.gameSetting.bonusGameCoolTime).ToString(CultureInfo.InvariantCulture);

        BonusGameTimer.Current.CheckBonusGame();
        session.Run("wait 2");

        Assert.True(game.bonusGameActive);
        session.Run("tap BonusGame");
        Assert.Equal(FindComponent.GameState.BonusGame, game.currentState);
    }

    [Fact]
    public void ACooldownSavedUnderOneCultureIsReadBackUnderAnother()
    {
        CultureInfo before = CultureInfo.CurrentCulture;
        string folder = Launch.NewFolder();
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            Session first = Launch.ToLobby(folder);
            first.Run("tap BonusGame");
            // Twenty seconds with no touches are enough to finish the round, and that starts the
            // cooldown that is saved on quit.
            first.Run("wait 20");
            first.Run("quit");

            // Reading the value back under a culture with other date formats checks that the save
            // and the load both go through the invariant culture.
            CultureInfo.CurrentCulture = new CultureInfo("fa-IR");
            GameManager game = Launch.ToLobby(folder).Game;

            Assert.False(game.bonusGameActive);
            Assert.InRange(TimeLeft(game), TimeSpan.FromMinutes(9), TimeSpan.FromMinutes(10));
        }
        finally
        {
            // The finally block puts back the culture so that later tests run under the one they
            // expect.
            CultureInfo.CurrentCulture = before;
        }
    }

    /// <summary>Keeps the basket under the first piece in flight until the result shows; returns the highest camera y.</summary>
    static float PlayUntilTheResult(Session session)
    {
        float highest = Camera.main.transform.position.y;
        // The loop stops when the state leaves BonusGame, or after 400 steps of 0.1 s each, which
        // is 40 s of game time.
        for (int step = 0; step < 400 && session.Game.currentState == FindComponent.GameState.BonusGame; step++)
        {
            // The pattern captures the signed number after the "@" of the first match, so
            // "flying=Piece@-42" gives "-42".
            Match flying = Regex.Match(session.Run("wait 0.1"), @"flying=\w+@(-?\d+)");
            if (flying.Success)
            {
                // Touching at that x, with y 300, and then releasing moves the basket under the
                // piece.
                session.Run("touch " + flying.Groups[1].Value + " 300");
                session.Run("release");
            }
            highest = Mathf.Max(highest, Camera.main.transform.position.y);
        }
        // Running out of steps while still in BonusGame fails here.
        Assert.Equal(FindComponent.GameState.BonusResult, session.Game.currentState);
        return highest;
    }

    /// <summary>
    /// ParseExact throws if the label is not in hh:mm:ss form, so a label that shows anything else
    /// fails the test.
    /// </summary>
    static TimeSpan TimeLeft(GameManager game) => TimeSpan.ParseExact(game.bonusGameTime.Label.text, @"hh\:mm\:ss", CultureInfo.InvariantCulture);
}
