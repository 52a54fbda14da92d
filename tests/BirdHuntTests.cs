/*
 * Builds the Go_05 bird-hunt scene from bare objects and plays it through the host with simulated
 * time and taps on bird colliders. Build wires the game, its 0 to 400 height band, UI bars and
 * clock, and Birds supplies a dice whose only entry is a bird prefab with its flight tween,
 * collider and death animation. Tests check scoring and keys, the birds' flight and fall, and the
 * clock running out to a loss.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class BirdHuntTests : HostTest
{
    /// <summary>
    /// Each test maps the scene name Go_05 to Build for the host.
    /// </summary>
    public BirdHuntTests() { Host.Scenes["Go_05"] = Build; }

    internal static void Build()
    {
        Game_05 game = Fill(Obj<Game_05>("Game_05"));
        game.Mod = game.Add<Game_05_Mod>();
        game.Mod.MinBirdY = 0;
        game.Mod.MaxBirdY = 400;
        game.So = Fill(game.Add<Game_05_So>());
        // The UI is read into a local, filled and written back, which works whether G05_UI is a
        // struct or a class.
        Game_05.G05_UI ui = game.UI;
        ui.G = Obj<Game_05_G>("G", game);
        ui.TimeBar = Number("Time", game);
        ui.ScoreBar = Number("Score", game);
        game.UI = ui;
        Game_05_TimeLoop clock = Obj<Game_05_TimeLoop>("Clock", game);
        clock.TheEvent.AddListener(clock.Event);
        game.BirdDice = Birds(game.Mod);
        Obj<Game_05_SceneDirector>("Director").game05 = game;
    }

    internal static mDiceGameObject Birds(Game_05_Mod mod)
    {
        Game_05_Obj bird = Prefab("Bird").AddComponent<Game_05_Obj>();
        bird.Mod = mod;
        bird.FlyNumber = Prefab("FlyNumber");
        Game_05_FlyNumber fly = Obj<Game_05_FlyNumber>("Number", bird.FlyNumber.transform);
        fly.Add<UIGrid>();
        fly.N = Prefab("Digit");
        fly.N.AddComponent<UISprite>();
        bird.Tw = bird.Add<TweenPosition>();
        bird.Tw.duration = 4;
        // When the 4 second flight ends, the tween calls the bird's Did method by name.
        bird.Tw.onFinished.Add(new EventDelegate(bird, "Did"));
        bird.Coll = Obj<Collider2D>("Coll", bird);
        bird.Coll.Add<UIEventListener>();
        bird.Coll.Add<TweenPosition>().enabled = false;
        bird.Coll.Add<TweenRotation>().enabled = false;
        bird.An = Obj<ChAn>("An", bird);
        bird.An.An = bird.An.Add<SkeletonAnimation>();
        bird.Dice = bird.Add<mDiceGameObject>();
        bird.Dice.AllT = new[] { Prefab("Look") };
        bird.Dice.mAllInt = new[] { 1 };
        bird.TuEvent.AddListener(bird.ToTuch);
        mDiceGameObject dice = mod.Add<mDiceGameObject>();
        dice.AllT = new[] { bird.gameObject };
        dice.mAllInt = new[] { 1 };
        return dice;
    }

    static Game_05_Obj Bird()
    {
        Game_05_Obj bird = null;
        // Runs until some bird's collider is enabled, failing the test if RunUntil returns false,
        // and steps one more frame before returning that bird.
        Assert.True(Host.RunUntil(() => (bird = All<Game_05_Obj>().FirstOrDefault(b => b.Coll.enabled)) != null));
        Host.Step();
        return bird;
    }

    [Fact]
    public void TappingBirdsReachesTheTargetAndPaysKeys()
    {
        Play("Go_05", "player-one");
        Game_05 game = Find<Game_05>();
        // The target is lowered after the build, so three taps reach it.
        game.Mod.TargetScore = 3;
        for (int i = 0; i < 3; i++) Tap(Bird().Coll);

        Assert.Equal(3, game.Score);
        AssertPaidAndBack(game);
    }

    [Fact]
    public void BirdsFlyAcrossAndATappedBirdFallsAndGoes()
    {
        Play("Go_05");
        Game_05 game = Find<Game_05>();
        Host.Run(3f);
        Game_05_Obj[] birds = All<Game_05_Obj>().ToArray();
        Assert.InRange(birds.Length, 3, 4);
        // Each bird starts 1300 to one side and ends at the mirrored x, e.g. from -1300 to 1300,
        // at a height inside the mod's 0 to 400 band.
        Assert.All(birds, b => Assert.Equal(1300, System.Math.Abs(b.Tw.from.x)));
        Assert.All(birds, b => Assert.Equal(-b.Tw.from.x, b.Tw.to.x));
        Assert.All(birds, b => Assert.InRange(b.Tw.to.y, 0, 400));

        Game_05_Obj bird = birds[0];
        Tap(bird.Coll);
        Assert.Equal("dead", bird.An.An.AnimationName);
        Assert.False(bird.Tw.enabled);
        Assert.Equal("1", Shown(All<Game_05_FlyNumber>().Single()));
        Assert.Equal(1, game.Score);
        // The tapped bird is destroyed within about two seconds, and comparing it with null
        // reports that.
        Host.Run(2.05f);
        Assert.True(bird == null);
        Assert.False(game.winDialogTokenFree.activeSelf);
    }

    [Fact]
    public void ClockRunsOutToALossInLandscapeAndTheWayBackIsPortrait()
    {
        Play("Go_05", "player-one");
        Game_05 game = Find<Game_05>();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Host.Run(2f);
        Assert.Equal("18", Shown(game.UI.TimeBar));
        // A further full GameTime outlasts what is left, so the clock has reached zero.
        Host.Run(game.Mod.GameTime);
        Assert.Equal("0", Shown(game.UI.TimeBar));
        Assert.True(game.loseDialog.activeSelf);
        Assert.Equal(0, Vault.EarnedKey());

        game.OnLoseDialogConfirmButton();
        Assert.True(Host.RunUntil(() => Host.SceneName == "Lobby"));
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
    }
}
