/*
 * Plays the Go_03 card-memory scene through the host: Pairs groups the dealt cards by face A, and
 * tests open cards by tapping them and advance simulated time. They cover a full clear paying
 * keys, a mismatch costing a try and the last one losing, and a token-free win with the exit menu
 * pausing time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class CardMemoryTests : HostTest
{
    static Game_03_Obj[][] Pairs(Game_03 game) { return game.AllObj.GroupBy(c => c.A).Select(g => g.ToArray()).ToArray(); }

    [Fact]
    public void EveryPairOpenedWinsAndPaysKeys()
    {
        Play("Go_03", "player-one");
        Game_03 game = Find<Game_03>();
        Assert.All(Pairs(game), p => Assert.Equal(2, p.Length));
        Assert.Equal(4, Pairs(game).Length);

        foreach (Game_03_Obj[] pair in Pairs(game)) { Tap(pair[0]); Tap(pair[1]); }
        Assert.False(game.winDialog.activeSelf);
        Host.Run(1.1f);

        Assert.All(game.AllObj, c => Assert.True(c == null));
        AssertPaidAndBack(game);
    }

    [Fact]
    public void MismatchClosesCostsATryAndLosesWithNoneLeft()
    {
        Play("Go_03");
        Game_03 game = Find<Game_03>();
        // With one try, the first mismatch drops the count to 0 and the second one loses.
        game.RemainedCount = 1;
        Game_03_Obj[][] pairs = Pairs(game);
        Game_03_Obj a = pairs[0][0], b = pairs[1][0];

        Tap(a);
        Host.Run(0.6f);
        Assert.Equal(a.A, a.An.An.AnimationName);
        // Tapping an open card again keeps it open.
        Tap(a);
        Assert.True(a.OK);
        Tap(b);
        Tap(a);
        Assert.True(a.OK && b.OK);
        Host.Run(1f);
        Assert.False(a.OK || b.OK);
        Assert.Equal("0", game.remainedCountLabel.text);
        Assert.False(a.Coll.enabled);
        Host.Run(1.1f);
        Assert.True(a.Coll.enabled && b.Coll.enabled);

        Tap(a);
        Tap(b);
        Host.Run(1.1f);
        Assert.True(game.loseDialog.activeSelf);
        Assert.False(game.winDialogTokenFree.activeSelf);
    }

    [Fact]
    public void TokenFreeWinAndExitMenu()
    {
        Play("Go_03");
        Game_03 game = Find<Game_03>();
        game.OnOutButt();
        // The exit menu pauses by setting timeScale to 0; exiting sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        game.OnExitMenuContinuePress();
        foreach (Game_03_Obj[] pair in Pairs(game)) { Tap(pair[0]); Tap(pair[1]); }
        Host.Run(1.1f);
        Assert.True(game.winDialogTokenFree.activeSelf);
        Assert.Equal(0, Vault.EarnedKey());
        game.OnOutButt();
        game.OnExitMenuExitPress();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Host.RunUntil(() => Host.SceneName == "Lobby"));
    }
}
