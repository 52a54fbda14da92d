/*
 * Tests the Go_01 star-catching game. Build wires the game, its score bar and number bars, a
 * player at y -600, and a star prefab with a rigidbody, a collider, a disabled scale tween and a
 * number prefab. Stars lists only stars whose collider is enabled. CatchStars waits for each such
 * star and touches it against the player. The tests cover winning past the target, spawning and
 * pointer following, the token-free win and the single loss on timeout, and the exit menu.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class StarCatcherTests : HostTest
{
    public StarCatcherTests() { Host.Scenes["Go_01"] = Build; }

    static void Build()
    {
        Game_01 game = Fill(Obj<Game_01>("Game_01"));
        game.Mod = game.Add<Game_01_Mod>();
        game.G = Obj<Game_01_G>("G", game);
        // The second object, "End", is created with false passed as the third argument.
        game.G.AllObjs = new[] { Obj("Play", game.G), Obj("End", game.G, false) };
        game.AllNumber = Enumerable.Range(0, 4).Select(i => Number("Number" + i, game)).ToArray();
        game.score = Obj<ScoreBar>("Score", game);
        game.gameCamera = Obj<Camera>("Camera", game);
        game.Player = Obj<Game_01_Player>("Player", game);
        game.Player.transform.localPosition = new Vector3(0, -600, 0);
        game.Player.an = game.Player.Add<SkeletonAnimation>();
        game.Player.Add<Collider2D>();
        game.Player.tag = "player";
        Game_01_Start star = Prefab("Star").AddComponent<Game_01_Start>();
        star.rb2d = star.Add<Rigidbody2D>();
        star.Add<UISprite>();
        star.Add<Collider2D>();
        star.Add<TweenScale>().enabled = false;
        star.Number = SpNumberPrefab().gameObject;
        star.EatSo = Clip("eat");
        game.Star = star.gameObject;
        Obj<Game_01_SceneDirector>("Director").game01 = game;
    }

    /// <summary>
    /// Stars whose collider is disabled are left out, so they cannot be touched again.
    /// </summary>
    static Game_01_Start[] Stars() { return All<Game_01_Start>().Where(s => s.GetComponent<Collider2D>().enabled).ToArray(); }

    static void CatchStars(Game_01 game, int n)
    {
        for (int i = 0; i < n; i++)
        {
            // Each catch waits until at least one star with an enabled collider exists, and fails
            // the test if none ever does.
            Assert.True(Host.RunUntil(() => Stars().Any()));
            Touch(Stars()[0], game.Player);
        }
    }

    [Fact]
    public void CatchAfterTheTargetWinsAndPaysKeys()
    {
        Play("Go_01", "player-one");
        Game_01 game = Find<Game_01>();
        game.Mod.TargetScore = 3;

        // The target is 3 and four stars are caught. The score is expected to stop at 3, so the
        // fourth catch adds nothing.
        CatchStars(game, 4);

        Assert.Equal(3, game.score.Now);
        Assert.Contains(All<SpNumber>(), n => n.Nob == game.Mod.Score);
        AssertPaidAndBack(game);
    }

    [Fact]
    public void StarsSpawnAboveAndThePlayerFollowsThePointer()
    {
        Play("Go_01");
        Game_01 game = Find<Game_01>();
        int before = All<Game_01_Start>().Count();
        Host.Run(1f);

        Game_01_Start[] stars = All<Game_01_Start>().ToArray();
        // Between 9 and 11 stars spawn in one second. All of them start at y 1124 with x between
        // -500 and 499.
        Assert.InRange(stars.Length - before, 9, 11);
        Assert.All(stars, s => Assert.Equal(1124, s.transform.localPosition.y));
        Assert.All(stars, s => Assert.InRange(s.transform.localPosition.x, -500, 499));

        // While mouse0 is held, the player's x follows the pointer and y stays at -600.
        // localScale.x gives the facing: 1 after moving right to 100, -1 after moving left to -50.
        Input.mousePosition = new Vector3(100, 0, 0);
        Input.Set("mouse0", true);
        Host.Step();
        Assert.Equal(new Vector3(100, -600, 0), game.Player.transform.position);
        Assert.Equal(1, game.Player.transform.localScale.x);
        Input.mousePosition = new Vector3(-50, 0, 0);
        Host.Step();
        Assert.Equal(-50, game.Player.transform.position.x);
        Assert.Equal(-1, game.Player.transform.localScale.x);
        // Once mouse0 is released, pointer moves are ignored and x stays at -50.
        Input.Set("mouse0", false);
        Input.mousePosition = new Vector3(300, 0, 0);
        Host.Step();
        Assert.Equal(-50, game.Player.transform.position.x);
    }

    [Fact]
    public void TokenFreeWinPaysNothingAndTimeOutLosesOnce()
    {
        Play("Go_01");
        Game_01 game = Find<Game_01>();
        game.Mod.TargetScore = 1;
        // The run has no second Play argument, so reaching the target shows the token-free win
        // dialog and earns no keys.
        CatchStars(game, 2);
        Assert.True(game.winDialogTokenFree.activeSelf);
        Assert.False(game.winDialog.activeSelf);
        Assert.Equal(0, Vault.EarnedKey());

        Play("Go_01", "player-one");
        game = Find<Game_01>();
        // Running one second past mTime triggers the loss. The lose sound plays only once, and a
        // catch after the loss leaves the score at 0.
        Host.Run(game.Mod.mTime + 1);
        Assert.True(game.loseDialog.activeSelf);
        Assert.Equal(1, Host.Sounds.Count(c => c == game.loseSound));
        CatchStars(game, 1);
        Assert.Equal(0, game.score.Now);
    }

    [Fact]
    public void ExitMenuPausesResumesAndLeavesWithTimeRunning()
    {
        Play("Go_01");
        Game_01 game = Find<Game_01>();
        game.OnOutButt();
        Assert.True(game.exitMenu.activeSelf);
        // While the exit menu is open, the star count stays frozen. After Continue, new stars
        // spawn within 0.5 s.
        int stars = All<Game_01_Start>().Count();
        Host.Run(1f);
        Assert.Equal(stars, All<Game_01_Start>().Count());

        game.OnExitMenuContinuePress();
        Host.Run(0.5f);
        Assert.False(game.exitMenu.activeSelf);
        Assert.True(All<Game_01_Start>().Count() > stars);

        game.OnOutButt();
        game.OnExitMenuExitPress();
        // Exiting from the menu restores Time.timeScale to 1 before the scene changes to Lobby.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Host.RunUntil(() => Host.SceneName == "Lobby"));
    }
}
