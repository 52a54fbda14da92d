/*
 * Tests the Go_04 lane-runner game and the Go_10 scene loader by building the scenes from
 * components and driving them through the test host. The constructor registers Build as the
 * builder for "Go_04". Build wires the game, its mod, the UI parts, a player with two tweens, and
 * one item prefab that the spawn loop picks through a dice component. The tests then feed taps,
 * presses, touches and pointer positions, and advance time with Host.Step, Run and RunUntil. They
 * check the score, the displayed bars, Time.timeScale, the sounds played and the keys earned.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class RunnerTests : HostTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the builder is registered again before every
    /// test.
    /// </summary>
    public RunnerTests() { Host.Scenes["Go_04"] = Build; }

    static void Build()
    {
        Game_04 game = Fill(Obj<Game_04>("Game_04"));
        game.Mod = game.Add<Game_04_Mod>();
        Game_04.G4UI ui = game.UI;
        ui.Cam = Obj<Camera>("Camera", game);
        ui.DButton = Obj<UIEventListener>("Drag", game);
        ui.DTw = Obj<TweenPosition>("Road", game);
        ui.ScoreBar = Number("Score", game);
        ui.TimeBar = Number("Time", game);
        ui.countdown = Obj<Countdown>("Countdown", game);
        // The countdown writes into the same bar as TimeBar, which lets the countdown test read
        // the remaining seconds from ui.TimeBar.
        ui.countdown.NumberBar = ui.TimeBar;
        ui.G = Obj<Game_04_G>("G", game);
        // These are the three lane x positions. Lane -1 maps to -300, which the drag test expects
        // as the player tween target. The hazard test also requires every item's target x to be
        // one of these values.
        ui.PlayerXs = new float[] { -300, 0, 300 };
        ui.Player = Obj<Game_04_Player>("Player", game);
        ui.Player.tag = "Player";
        ui.Player.Add<Collider2D>();
        ui.Player.Tw = ui.Player.Add<TweenPosition>();
        ui.Player.JTw = ui.Player.Add<TweenScale>();
        // Both tweens start disabled.
        ui.Player.Tw.enabled = ui.Player.JTw.enabled = false;

        Game_04_Obj item = Prefab("Gift").AddComponent<Game_04_Obj>();
        item.tag = "obj";
        item.Add<Collider2D>();
        item.Add<UISprite>();
        item.Sos = new[] { Clip("gift"), Clip("hit") };
        item.Move = item.Add<Game_04_ObjMove>();
        item.Move.Tws = item.Add<TweenPosition>();
        item.Move.Tws.from = new Vector3(0, 1000, 0);
        item.Move.Tws.to = new Vector3(0, -1000, 0);
        // When the fall from y 1000 to -1000 finishes, the tween calls the item's method named
        // "Did" by name.
        item.Move.Tws.onFinished.Add(new EventDelegate(item, "Did"));
        item.An = Obj<Game_04_BardAn>("Bow", item);
        item.An.Tw = item.An.Add<TweenPosition>();
        item.An.Tw.enabled = false;
        item.Badobj = Obj("Hazard", item);
        ui.SpLoop = Obj<Game_04_SpObjLoop>("Items", game);
        ui.SpLoop.Dice = ui.SpLoop.Add<mDiceGameObject>();
        ui.SpLoop.Dice.AllT = new[] { item.gameObject };
        // The dice has a single candidate, the item prefab, paired with the single value 1.
        ui.SpLoop.Dice.mAllInt = new[] { 1 };
        // Writing ui back is required if G4UI is a value type and harmless if it is a reference
        // type.
        game.UI = ui;
        Obj<Game_04_SceneDirector>("Director").game04 = game;
    }

    /// <summary>
    /// This helper runs the host until some item matches the filter, or any item when the filter is
    /// null. It fails the test if none appears. The lambda assigns item as a side effect so that
    /// the match can be returned.
    /// </summary>
    static Game_04_Obj Item(System.Func<Game_04_Obj, bool> which = null)
    {
        Game_04_Obj item = null;
        Assert.True(Host.RunUntil(() => (item = All<Game_04_Obj>().FirstOrDefault(which ?? (o => true))) != null));
        return item;
    }

    [Fact]
    public void JumpingThroughGiftsReachesTheTargetAndPaysKeys()
    {
        // Only runs started with a second Play argument are expected to pay keys. Runs without it
        // expect none.
        Play("Go_04", "player-one");
        Game_04 game = Find<Game_04>();
        game.Mod.TargetScore = 30;
        // The expected score is 30 after three jump-and-touch rounds, which is 10 per gift. The
        // 0.3 s run separates one round from the next.
        for (int i = 0; i < 3; i++)
        {
            Game_04_Obj item = Item(o => o.GetComponent<UISprite>() != null);
            Tap(game.UI.DButton);
            Assert.True(game.Jump);
            Touch(item, game.UI.Player);
            Host.Run(0.3f);
        }
        Assert.Equal(30, game.Score);
        Assert.Equal("30", Shown(game.UI.ScoreBar));
        AssertPaidAndBack(game);
    }

    [Fact]
    public void DragsChangeLaneOrJumpAndAHazardSlowsTheGame()
    {
        Play("Go_04");
        Game_04 game = Find<Game_04>();
        game.Mod.AmountObj = 6;
        // The press starts at the current pointer position. Moving to x -250 switches to lane -1
        // and aims the player tween at -300.
        Press(game.UI.DButton, true);
        Input.mousePosition = new Vector3(-250, 0, 0);
        Host.Step();
        Assert.Equal(-1, game.UI.NowL);
        Assert.Equal(-300, game.UI.Player.Tw.to.x);
        Press(game.UI.DButton, false);
        Press(game.UI.DButton, true);
        // The player is already in the left lane, so a further horizontal drag leaves the lane at
        // -1 and does not start a jump.
        Input.mousePosition = new Vector3(-500, 0, 0);
        Host.Step();
        Assert.Equal(-1, game.UI.NowL);
        Assert.False(game.Jump);
        // A vertical drag of 60 from y 100 to 160 is expected to start a jump.
        Input.mousePosition = new Vector3(-500, 100, 0);
        Press(game.UI.DButton, true);
        Input.mousePosition = new Vector3(-500, 160, 0);
        Host.Step();
        Assert.True(game.Jump);
        Press(game.UI.DButton, false);
        Host.Run(0.3f);

        Game_04_Obj item = Item(o => o.Badobj != null);
        Touch(item, game.UI.Player);
        // A hazard halves Time.timeScale and adds no score. The test expects timeScale to be back
        // at 1 after 1.05 s.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0, game.Score);
        Host.Run(1.05f);
        Assert.Equal(1, Time.timeScale);
        Assert.All(All<Game_04_ObjMove>(), m => Assert.Contains(m.Tws.to.x, game.UI.PlayerXs));
        Host.Run(1f);
        // After the items settle, the static Amount matches the AmountObj value of 6 set on the
        // mod.
        Assert.Equal(6, Game_04_Obj.Amount);
    }

    [Fact]
    public void CountdownLosesOnceAndStopsTheItems()
    {
        Play("Go_04", "player-one");
        Game_04 game = Find<Game_04>();
        // AmountObj is set high so the items keep spawning until the clock stops them.
        game.Mod.AmountObj = 1000;
        Host.Run(1f);
        // After 1 s the time bar shows Time - 1.
        Assert.Equal((game.Mod.Time - 1).ToString(), Shown(game.UI.TimeBar));
        Host.Run(game.Mod.Time);
        Assert.True(game.loseDialog.activeSelf);
        // The spawn counter n must not grow after the lose dialog opens. The lose sound plays only
        // once and no keys are earned, even on the player-one run.
        int spawned = game.UI.SpLoop.n;
        Host.Run(2f);
        Assert.Equal(spawned, game.UI.SpLoop.n);
        Assert.Equal(1, Host.Sounds.Count(c => c == game.loseSound));
        Assert.Equal(0, Vault.EarnedKey());
    }
}

public class Game10Tests : HostTest
{
    [Fact]
    public void EmptyGameLoadsThroughMasterAndSignalsReady()
    {
        Host.Scenes["Go_10"] = () => Obj<Game_10_SceneDirector>("Director").game10 = Obj<Game_10>("Game_10");
        Play("Go_10");
        // This reads Master's private m_director field by reflection to confirm that the Go_10
        // director is the one running.
        object running = typeof(Master).GetField("m_director", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find<Master>());
        Assert.IsType<Game_10_SceneDirector>(running);
    }
}
