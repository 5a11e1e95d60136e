/*
 * Plays runs through touch, drag and release commands and checks scoring, the combo, game over,
 * the best score, the high-ball camera, coin pickups and cloud drift. Play steers the basket every
 * tenth of a second by dragging to the tracked ball's screen x, so catches depend on the timing of
 * these steps.
 */
using System.Collections.Generic;
using System.Globalization;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZALLEZO.CatchballBasket;

public class PlayTests
{
    /// <summary>Starts a run from the lobby with a swipe, as a player does.</summary>
    static void Swipe(Session session)
    {
        // A short sideways drag along the same row starts the run from the lobby.
        session.Run("touch 360 300");
        session.Run("drag 380 300");
        session.Run("release");
    }

    /// <summary>
    /// Plays with the finger down until the score has changed the given number of times, keeping
    /// the basket under the ball in the air, or at the screen's left edge when away is set.
    /// Returns each score reached.
    /// </summary>
    static List<int> Play(Session session, int changes, bool away = false, float limit = 30f)
    {
        var scores = new List<int>();
        int last = session.Game.currScore;
        session.Run("touch 360 300");
        // Stops after the wanted number of score changes, after limit seconds of game time, or as
        // soon as the state leaves Play.
        for (float t = 0f; t < limit && scores.Count < changes; t += 0.1f)
        {
            BasketBall ball = session.Game.trackingBall;
            // With no ball tracked, or with away set, the finger sits at x 20 at the left edge,
            // away from the ball.
            float x = away || ball == null ? 20f : session.Game.mainCam.WorldToScreenPoint(ball.transform.position).x;
            session.Run("drag " + x.ToString(CultureInfo.InvariantCulture) + " 300");
            session.Run("wait 0.1");
            // Only changes are recorded, so a list like 2, 5, 9 holds the running total after each
            // scoring catch.
            if (session.Game.currScore != last) scores.Add(last = session.Game.currScore);
            if (session.Game.currentState != FindComponent.GameState.Play) break;
        }
        session.Run("release");
        return scores;
    }

    static string Label(string path) => StandIn.Placeholder(path).GetComponent<Text>().text;

    [Fact]
    public void ABasketHeldUnderEachBallScoresAndPerfectCatchesGrowTheCombo()
    {
        Session session = Launch.ToLobby();
        Swipe(session);
        Assert.Equal(FindComponent.GameState.Play, session.Game.currentState);

        List<int> scores = Play(session, 3);
        session.Run("wait 1");

        // Catches that touch no rim are perfect: +2, then +3, then +4, each a step higher in pitch.
        Assert.Equal(new[] { 2, 5, 9 }, scores);
        Assert.Equal("9", Label("Canvas/Canvas_Score/Text_Score"));
        // Pitch index 2 belongs to the third perfect catch in a row.
        Assert.Equal(AudioManager.pitch[2], session.Game.GetComponents<AudioSource>()[1].pitch);
    }

    [Fact]
    public void ACatchThatTouchedTheRimCountsOneAndEndsTheCombo()
    {
        Session session = Launch.ToLobby();
        Swipe(session);
        Play(session, 1);
        while (session.Game.trackingBall == null || session.Game.trackingBall.fall) session.Run("wait 0.1");

        // The next ball touches a rim on its way in.
        session.Game.rimHit = true;
        List<int> scores = Play(session, 2);

        // The rim catch adds 1 to the earlier 2, giving 3. The combo restarts, so the next perfect
        // catch adds 2, giving 5.
        Assert.Equal(new[] { 3, 5 }, scores);
    }

    [Fact]
    public void MissingEndsTheRunInTheResultWhereTheBestScoreIsKeptAndRestartReturnsToTheLobby()
    {
        Session session = Launch.ToLobby();
        Swipe(session);
        Play(session, 2);
        // Keeping the basket away lets the next ball fall, and Play returns once the state leaves
        // Play.
        Play(session, 1, away: true);
        session.Run("wait 2");

        Assert.Equal(FindComponent.GameState.Gameover, session.Game.currentState);
        Assert.Equal(5, session.Game.user.bestScore);
        Assert.Equal("5", Label("Canvas/Hud/Icon_Best/Text_Best"));
        // NewRecord is at full alpha because 5 beat the earlier best.
        Assert.Equal(1f, StandIn.Placeholder("Canvas/Canvas_Score/Text_Score/NewRecord").GetComponent<CanvasGroup>().alpha);

        session.Run("tap Restart");
        session.Run("wait 2");
        Assert.Equal(FindComponent.GameState.Lobby, session.Game.currentState);

        Swipe(session);
        Play(session, 1);
        Play(session, 1, away: true);
        session.Run("wait 2");

        Assert.Equal(FindComponent.GameState.Gameover, session.Game.currentState);
        // The second run ends at 2, below 5, so the best score and its label stay at 5.
        Assert.Equal(2, session.Game.currScore);
        Assert.Equal(5, session.Game.user.bestScore);
        Assert.Equal("5", Label("Canvas/Hud/Icon_Best/Text_Best"));
    }

    [Fact]
    public void AHighBallIsFollowedByTheCameraAndMarkedForTheBasket()
    {
        Session session = Launch.ToLobby();
        // With setHighBall at 1, the camera root climbs above 20 and the basket marker reaches
        // full alpha within three seconds of the swipe.
        session.Game.gameSetting.setHighBall = 1;
        Swipe(session);

        float highest = 0f, marker = 0f;
        for (int i = 0; i < 30; i++)
        {
            session.Run("wait 0.1");
            highest = Mathf.Max(highest, session.Game.camRootT.position.y);
            marker = Mathf.Max(marker, session.Game.basketNav.ImageRenderer.GetAlpha());
        }

        Assert.True(highest > 20f, "camera at " + highest);
        Assert.Equal(1f, marker);
    }

    [Fact]
    public void ABallThroughACoinPickupAddsItsCoins()
    {
        Session session = Launch.ToLobby();
        Swipe(session);
        while (session.Game.trackingBall == null) session.Run("wait 0.1");

        // The 3-coin pickup is shown in the ball's way.
        session.Game.coinT02.gameObject.SetActive(true);
        // The 3-coin pickup, placed at the ball's position, is passed within a second, taking the
        // coins from zero to 3.
        session.Game.coinT02.position = session.Game.trackingBall.transform.position;
        session.Run("wait 1");

        Assert.Equal(3, session.Game.user.coin);
        Assert.Equal("3", Label("Canvas/Hud/Icon_Coin/Text_Coin"));
    }

    [Fact]
    public void ACloudOnScreenDriftsAndWraps()
    {
        Session session = Launch.ToLobby();
        Transform cloud = StandIn.FindAll<CloudAnimation>()[0].transform;
        // Placed just inside x 4.9, the cloud drifts right past it within 0.25 s, then wraps to
        // below -4.9 within 0.5 s more.
        cloud.localPosition = new Vector2(4.9f, 8f);

        session.Run("wait 0.25");
        Assert.True(cloud.localPosition.x > 4.9f);

        session.Run("wait 0.5");
        Assert.True(cloud.localPosition.x < -4.9f);
    }
}
