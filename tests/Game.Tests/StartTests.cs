/*
 * Checks a first launch into an empty folder, and a relaunch into the folder the first one saved,
 * by reading the user data once each reaches the lobby.
 */
using Host;
using Xunit;
using ZALLEZO.CatchballBasket;

public class StartTests
{
    [Fact]
    public void AFirstLaunchEndsInTheLobbyWithInputOnAndTheFirstRunDefaults()
    {
        GameManager game = Launch.ToLobby().Game;

        Assert.Equal(FindComponent.GameState.Lobby, game.currentState);
        Assert.True(game.interactable);
        Assert.True(game.user.hasInitiliazed);
        Assert.Equal(new[] { true, true }, game.user.option);
        // The bonus game is active on a first launch and off once a saved profile is loaded.
        Assert.True(game.bonusGameActive);
        Assert.Equal(game.balls.Length, game.user.unlockBall.Count);
        Assert.True(game.user.unlockBall[0] && game.user.unlockStand[0]);
    }

    [Fact]
    public void ASecondLaunchLoadsWhatTheFirstSaved()
    {
        string folder = Launch.NewFolder();
        Session first = Launch.ToLobby(folder);
        // Quit saves these changes, so option[1] reloads as false and the coins as 42.
        first.Game.user.option[1] = false;
        first.Game.user.coin = 42;
        first.Run("quit");

        GameManager game = Launch.ToLobby(folder).Game;

        Assert.True(game.user.hasInitiliazed);
        Assert.Equal(new[] { true, false }, game.user.option);
        Assert.Equal(42, game.user.coin);
        Assert.False(game.bonusGameActive);
    }
}
