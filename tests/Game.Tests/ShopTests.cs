/*
 * Opens the shop with the Custom button and taps content buttons by id, checking coins, unlock
 * lists, selected ids, the skins of the spawner's ball pool and the active stand. Prices come from
 * gameSetting.contentsPrice by rank. The asserted totals fix a Rare ball at 200 coins, ball 1 at
 * 100 and stand 2 at 250. Selections reach the lobby only after Back or Escape.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZALLEZO.CatchballBasket;

/// <summary>The shop: lists, tabs, buying by rank, selecting, the random ball, applying and saving.</summary>
public class ShopTests
{
    /// <summary>The lobby with the shop open.</summary>
    static Session InShop(string folder = null)
    {
        Session session = Launch.ToLobby(folder);
        session.Run("tap Custom");
        session.Run("wait 1");
        return session;
    }

    /// <summary>The skin every ball of the spawner's pool shows.</summary>
    static Sprite[] SkinsShown() =>
        StandIn.FindAll<BasketBall>().Select(ball => ball.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite).Distinct().ToArray();

    [Fact]
    public void WithEnoughCoinsALockedBallIsBoughtAtItsRankPriceAndSelected()
    {
        Session session = InShop();
        GameManager game = session.Game;
        // 300 coins minus the Rare price of 200 leaves 100, which the tap's output line shows as
        // the coin text.
        game.user.coin = 300;

        string line = session.Run("tap ContentsBall 3");

        Assert.Equal(FindComponent.ContentRank.Rare, game.balls[3].rank);
        Assert.Equal(300 - game.gameSetting.contentsPrice[1], game.user.coin);
        Assert.Contains("Text_Coin=\"100\"", line);
        Assert.True(game.user.unlockBall[3]);
        Assert.Equal(3, game.user.currBallId);
        session.Run("wait 1");
        Assert.True(game.interactable);
    }

    [Fact]
    public void WithTooFewCoinsNothingIsBoughtAndInputComesBack()
    {
        Session session = InShop();
        GameManager game = session.Game;
        // 249 is one short of stand 2's 250, and ball 5 is not bought at that balance either. Both
        // taps therefore leave coins, unlocks and selections at their defaults.
        game.user.coin = 249;

        foreach (string command in new[] { "tap ContentsBall 5", "wait 1", "tap TapStand", "wait 1", "tap ContentsStand 2", "wait 1" })
            session.Run(command);

        Assert.Equal(249, game.user.coin);
        Assert.False(game.user.unlockBall[5]);
        Assert.False(game.user.unlockStand[2]);
        Assert.Equal(0, game.user.currBallId);
        Assert.Equal(0, game.user.currStandId);
        Assert.True(game.interactable);
    }

    [Fact]
    public void TheChosenStandAndBallAreAppliedAfterBackAndSavedOnPauseForTheNextLaunch()
    {
        string folder = Launch.NewFolder();
        Session session = InShop(folder);
        GameManager game = session.Game;
        game.user.coin = 500;
        foreach (string command in new[] { "tap TapStand", "wait 1", "tap ContentsStand 2", "wait 1", "tap TapBall", "wait 1", "tap ContentsBall 1", "wait 1" })
            session.Run(command);
        // Before Back, the pool still shows the old skin.
        Assert.NotEqual(new[] { game.balls[1].gameSprite }, SkinsShown());

        session.Run("tap Back");
        session.Run("wait 1");
        AssertApplied(game, 1, 2);
        // Pausing the engine directly saves the purchases, which the second launch in the same
        // folder reads back.
        StandIn.Pause(true);

        game = Launch.ToLobby(folder).Game;
        // 500 less 250 for stand 2 and 100 for ball 1.
        Assert.Equal(500 - 250 - 100, game.user.coin);
        Assert.True(game.user.unlockBall[1] && game.user.unlockStand[2]);
        AssertApplied(game, 1, 2);
    }

    static void AssertApplied(GameManager game, int ball, int stand)
    {
        Assert.Equal(FindComponent.GameState.Lobby, game.currentState);
        Assert.Equal(ball, game.user.currBallId);
        Assert.Equal(stand, game.user.currStandId);
        Assert.Equal(new[] { game.balls[ball].gameSprite }, SkinsShown());
        // Only the chosen stand's object is active.
        for (int i = 0; i < game.stands.Length; i++)
            Assert.Equal(i == stand, game.stands[i].stand.gameObject.activeSelf);
    }

    [Fact]
    public void TheRandomEntryPicksOnlyAmongTheUnlockedBalls()
    {
        Session session = InShop();
        GameManager game = session.Game;
        // Even indexes are unlocked, so with six balls the unlocked ids are 0, 2 and 4.
        for (int i = 0; i < game.balls.Length; i++) game.user.unlockBall[i] = i % 2 == 0;

        session.Run("tap ContentsBall -1");
        session.Run("wait 1");
        session.Run("tap Back");
        session.Run("wait 1");
        // Choosing the random entry stores -1 as the current ball id.
        Assert.Equal(-1, game.user.currBallId);
        Assert.Equal(new[] { 0, 2, 4 }, game.unlockBallId);

        // A swipe starts a run, which picks randomId from the unlocked ids, and the pool shows
        // only their skins.
        foreach (string command in new[] { "touch 360 900", "drag 360 600", "release", "wait 3" })
            session.Run(command);
        Assert.Contains(game.randomId, game.unlockBallId);
        Assert.All(SkinsShown(), skin => Assert.Contains(skin, new[] { game.balls[0].gameSprite, game.balls[2].gameSprite, game.balls[4].gameSprite }));
    }

    [Fact]
    public void TheStartBuildsOneButtonPerItemAfterTheRandomOneEachWithItsRanksLock()
    {
        GameManager game = Launch.ToLobby().Game;

        UiButton[] balls = StandIn.FindAll<UiButton>().Where(b => b.select == FindComponent.ButtonId.ContentsBall).ToArray();
        // The random entry has id -1 and is the first child of the list, ahead of the item
        // buttons.
        Assert.Equal(-1, balls[0].id);
        Assert.Same(balls[0].transform, balls[0].transform.parent.GetChild(0));
        AssertItems(balls.Skip(1).ToArray(), game.balls, game.user.unlockBall);
        AssertItems(StandIn.FindAll<UiButton>().Where(b => b.select == FindComponent.ButtonId.ContentsStand).ToArray(), game.stands, game.user.unlockStand);
    }

    static void AssertItems(UiButton[] buttons, FindComponent.Content[] contents, List<bool> unlocked)
    {
        // Item buttons carry ids 0 to count - 1 in order. Each has an Image_Lock image suffixed
        // with its item's rank and an Image_Unlock image, and the unlock flag decides which one is
        // visible.
        Assert.Equal(Enumerable.Range(0, contents.Length), buttons.Select(b => b.id));
        foreach (UiButton button in buttons)
        {
            var images = Enumerable.Range(0, button.transform.childCount).Select(i => button.transform.GetChild(i)).ToArray();
            Assert.Equal(new[] { "Image_Lock" + contents[button.id].rank, "Image_Unlock" }, images.Select(t => t.name).OrderBy(n => n));
            float shown = unlocked[button.id] ? 1f : 0f;
            Assert.Equal(shown, images.Single(t => t.name == "Image_Unlock").GetComponent<CanvasRenderer>().GetAlpha());
            Assert.Equal(1f - shown, images.Single(t => t.name != "Image_Unlock").GetComponent<CanvasRenderer>().GetAlpha());
        }
    }

    [Fact]
    public void ALaterLaunchTopsTheSavedUnlockListsUpToTheCatalogueAndKeepsWhatWasBought()
    {
        string folder = Launch.NewFolder();
        Session first = Launch.ToLobby(folder);
        // Saved lists of 2 and 1 entries are extended with false to the catalogue sizes of 6 and
        // 3, keeping the saved true entries.
        first.Game.user.unlockBall = new List<bool> { true, true };
        first.Game.user.unlockStand = new List<bool> { true };
        first.Run("quit");

        GameManager game = Launch.ToLobby(folder).Game;

        Assert.Equal(new[] { true, true, false, false, false, false }, game.user.unlockBall);
        Assert.Equal(new[] { true, false, false }, game.user.unlockStand);
    }

    [Fact]
    public void TheTabsSwitchBetweenTheBallAndStandListsAndTheOpenTabIsKept()
    {
        string folder = Launch.NewFolder();
        Session session = InShop(folder);
        Assert.Equal(ShopList("ContentBalls").transform, Scroll().content);

        session.Run("tap TapStand");
        session.Run("wait 1");
        Assert.Equal(ShopList("ContentStands").transform, Scroll().content);
        // With the stand tab open, the ball list is hidden and the stand list shown. The open tab
        // is stored in currContent and survives a quit.
        Assert.Equal((0f, 1f), (ShopList("ContentBalls").alpha, ShopList("ContentStands").alpha));
        session.Run("tap Back");
        session.Run("wait 1");
        session.Run("quit");

        GameManager game = Launch.ToLobby(folder).Game;
        Assert.Equal(FindComponent.ContentKind.Stand, game.user.currContent);
        Assert.Equal(ShopList("ContentStands").transform, Scroll().content);
    }

    static ScrollRect Scroll() => StandIn.Placeholder("Canvas/Canvas_Custom/Customize/ScrollView").GetComponent<ScrollRect>();

    static CanvasGroup ShopList(string name) => StandIn.Placeholder("Canvas/Canvas_Custom/Customize/ScrollView/Viewport/" + name).GetComponent<CanvasGroup>();

    [Fact]
    public void AnUnlockedBallIsSelectedByATapAndTheBackKeyClosesTheShopApplyingIt()
    {
        Session session = InShop();
        GameManager game = session.Game;
        // An unlocked ball is only selected by the tap, and Escape then applies it the same way
        // Back does.
        game.user.unlockBall[2] = true;

        session.Run("tap ContentsBall 2");
        session.Run("wait 1");
        session.Run("key Escape");
        session.Run("wait 1");

        AssertApplied(game, 2, 0);
    }

    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, 0f)]
    public void TheShopButtonHintShowsWithTheCheapestPriceOnlyWhileSomethingIsLocked(bool allUnlocked, float hint)
    {
        Session session = InShop();
        GameManager game = session.Game;
        // The balance equals the cheapest price, contentsPrice[0]. The hint on the shop button
        // shows at alpha 1 while any item is locked, and is hidden once all are unlocked.
        game.user.coin = game.gameSetting.contentsPrice[0];
        if (allUnlocked)
        {
            for (int i = 0; i < game.balls.Length; i++) game.user.unlockBall[i] = true;
            for (int i = 0; i < game.stands.Length; i++) game.user.unlockStand[i] = true;
        }

        session.Run("tap Back");
        session.Run("wait 2");

        Assert.Equal(hint, StandIn.Placeholder("Canvas/Canvas_Button/FirstMenu/Button_Custom/Image_Get").GetComponent<CanvasRenderer>().GetAlpha());
    }
}
