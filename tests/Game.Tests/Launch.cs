using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;
using GameState = ZALLEZO.CatchballBasket.FindComponent.GameState;

/// <summary>Starts the game through the host, with its files in a folder of the test's own.</summary>
public static class Launch
{
    public static string NewFolder() => Path.Combine(Path.GetTempPath(), "catchball-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>Loads the scene and runs the start-up until the lobby.</summary>
    public static Session ToLobby(string folder = null, int seed = 0)
    {
        Application.DataFolder = folder ?? NewFolder();
        var session = new Session(seed);
        session.Run("wait 6");
        return session;
    }

    /// <summary>Runs game time until the game is in that state (at most 30 s).</summary>
    public static void WaitFor(Session session, GameState state)
    {
        for (int i = 0; i < 300 && session.Game.currentState != state; i++) session.Run("wait 0.1");
        Assert.Equal(state, session.Game.currentState);
    }

    /// <summary>From the lobby, starts a run with a swipe and waits, the basket still, for the continue offer.</summary>
    public static void PlayToContinue(Session session)
    {
        session.Game.gameSetting.continueCount = 0;
        session.Run("touch 360 900");
        session.Run("drag 360 700");
        session.Run("release");
        WaitFor(session, GameState.Continue);
        session.Run("wait 1.2");
    }

    /// <summary>From the lobby, plays a run, declines the continue and waits for the result screen.</summary>
    public static void PlayToResult(Session session)
    {
        PlayToContinue(session);
        session.Run("tap ContinueEnd");
        WaitFor(session, GameState.Gameover);
    }

    /// <summary>From the result screen, back to the lobby and another run to its result.</summary>
    public static void PlayAgain(Session session)
    {
        session.Run("tap Restart");
        WaitFor(session, GameState.Lobby);
        PlayToResult(session);
    }

    /// <summary>Plays games until their result screen offers the button, and taps it there; gives the coins the player had just before.</summary>
    public static int TapOnResult(Session session, string button)
    {
        PlayToResult(session);
        for (int game = 0; game < 30; game++)
        {
            int coins = session.Game.user.coin;
            if (!session.Run("tap " + button).StartsWith("no button")) return coins;
            PlayAgain(session);
        }
        Assert.Fail("no result offered " + button);
        return 0;
    }
}
