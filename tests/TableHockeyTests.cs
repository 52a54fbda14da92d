/*
 * Tests the Go_06 table hockey game. Build wires the game, the score and clock bars, a table with
 * two mallets (P0 driven by Game_06_AI, P1 by the pointer), a puck created with false passed, two
 * goal colliders tagged "Did", and four spawn points. Goal touches the puck against one goal and
 * lets 0.3 s pass. The tests check scoring and where the puck respawns, winning and losing on the
 * target, a tie on the clock as the player's win, mallet movement, pausing, and the exit path.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class TableHockeyTests : HostTest
{
    public TableHockeyTests() { Host.Scenes["Go_06"] = Build; }

    /// <summary>
    /// Don and Up are passed to each mallet as the bounds of its y range. P0 gets 100 to 870 (upper
    /// half) and P1 gets -870 to -100 (lower half).
    /// </summary>
    static Game_06_Peole Mallet(string name, Component table, float don, float up)
    {
        Game_06_Peole m = Obj<Game_06_Peole>(name, table);
        m.Coll = m.Add<Collider2D>();
        m.Don = don;
        m.Up = up;
        return m;
    }

    static void Build()
    {
        Game_06 game = Fill(Obj<Game_06>("Game_06"));
        game.Mod = game.Add<Game_06_Mod>();
        game.Recorder = game.Add<PlaySo>();
        // The goal clip is registered under the sound name used by the recorder.
        game.Recorder.Sos = new[] { new PlaySo.So { name = "得分", AC = Clip("goal") } };
        Game_06._UI ui = game.UI;
        ui.Cam = Obj<Camera>("Camera", game);
        ui.G = Obj<Game_06_G>("G", game);
        ui.P0ScoreBar = Number("P0Score", game);
        ui.P1ScoreBar = Number("P1Score", game);
        ui.TimeBar = Obj<Game_06_TimeBar>("TimeBar", game);
        ui.TimeBar.MinuteBar = Number("Minutes", ui.TimeBar);
        ui.TimeBar.SecondBar = Number("Seconds", ui.TimeBar);
        ui.TimeBar.f = Obj<UISprite>("Colon", ui.TimeBar);
        ui.TimeBar.f.Add<TimeLoop>();

        Game_06_Table table = ui.Table = Obj<Game_06_Table>("Table", game);
        Game_06_Table._UI t = table.UI;
        t.P0 = Mallet("P0", table, 100, 870);
        t.P1 = Mallet("P1", table, -870, -100);
        Game_06_Boll boll = t.Boll = Obj<Game_06_Boll>("Puck", table, false);
        boll.tag = "obj";
        boll.Coll = boll.Add<Collider2D>();
        boll.Add<Rigidbody2D>();
        boll.Tws = new UITweener[] { boll.Add<TweenScale>() };
        boll.ScoreColls = new[] { Obj<Collider2D>("TopGoal", table), Obj<Collider2D>("BottomGoal", table) };
        foreach (Collider2D goal in boll.ScoreColls) goal.tag = "Did";
        boll.FlyNumber = Prefab("FlyNumber").AddComponent<Game_06_FlyNumber>();
        boll.FlyNumber.Bar = Number("Bar", boll.FlyNumber);
        t.SpPo = new[] { -200, -200, 200, 200 }.Select((y, i) => Obj("Spawn" + i, table).transform).ToArray();
        // The spawn points are placed at (-100,-200), (100,-200), (-100,200) and (100,200).
        // Indices 0 and 1 are on the lower side and 2 and 3 on the upper side.
        for (int i = 0; i < 4; i++) t.SpPo[i].localPosition = new Vector3(i % 2 == 0 ? -100 : 100, i < 2 ? -200 : 200, 0);
        Game_06_AI ai = t.P0.Add<Game_06_AI>();
        ai.People = t.P0;
        ai.Boll = boll.gameObject;
        table.UI = t;
        game.UI = ui;
        Obj<Game_06_SceneDirector>("Director").game06 = game;
    }

    static void Goal(Game_06 game, int coll)
    {
        Game_06_Boll puck = game.UI.Table.UI.Boll;
        Touch(puck, puck.ScoreColls[coll]);
        Host.Run(0.3f);
    }

    [Fact]
    public void PlayerGoalsToTheTargetWinTheMatchAndPayKeys()
    {
        Play("Go_06", "player-one");
        Game_06 game = Find<Game_06>();
        game.TargetScore = 2;
        // Goal 0 is TopGoal. It credits P1, whose score bar shows "1". The puck then reappears at
        // y -200.
        Goal(game, 0);
        Assert.Equal(1, game.P1Score);
        Assert.Equal("1", Shown(game.UI.P1ScoreBar));
        Game_06_Boll puck = game.UI.Table.UI.Boll;
        Assert.True(puck.gameObject.activeSelf);
        Assert.Equal(-200, puck.transform.localPosition.y);
        // The second goal reaches the target of 2, hides the puck and ends in a paid win.
        Goal(game, 0);

        Assert.False(puck.gameObject.activeSelf);
        AssertPaidAndBack(game);
    }

    [Fact]
    public void ComputerGoalsLoseTheMatch()
    {
        Play("Go_06", "player-one");
        Game_06 game = Find<Game_06>();
        game.TargetScore = 2;
        Goal(game, 1);
        // A computer goal puts the puck back at y 200. Two such goals give the lose dialog and no
        // keys.
        Assert.Equal(200, game.UI.Table.UI.Boll.transform.localPosition.y);
        Goal(game, 1);
        Assert.True(game.loseDialog.activeSelf);
        Assert.Equal(0, Vault.EarnedKey());
    }

    [Fact]
    public void ClockRunsOutOnceAndATieIsThePlayersWin()
    {
        Play("Go_06");
        Game_06 game = Find<Game_06>();
        // The clock starts at 0:59.
        Assert.Equal("0", Shown(game.UI.TimeBar.MinuteBar));
        Assert.Equal("59", Shown(game.UI.TimeBar.SecondBar));
        Goal(game, 0);
        // The score is 1–1 when the clock runs out. The tie counts as a token-free win with the
        // win sound played once, and a later goal does not open the lose dialog.
        Goal(game, 1);
        Host.Run(game.Mod.Time);
        Assert.Equal("0", Shown(game.UI.TimeBar.SecondBar));
        Assert.True(game.winDialogTokenFree.activeSelf);
        Assert.Single(Host.Sounds.FindAll(c => c == game.winSound));
        Goal(game, 1);
        Assert.False(game.loseDialog.activeSelf);
    }

    [Fact]
    public void MalletsFollowThePointerAndThePuckAndPauseStopsTheComputer()
    {
        Play("Go_06");
        Game_06 game = Find<Game_06>();
        Game_06_Table table = game.UI.Table;
        Input.mousePosition = new Vector3(0.1f, -0.5f, 0);
        Host.Step();
        // The pointer drives P1. The pointer at (1,1) puts the mallet at y -100, which is P1's Up
        // bound.
        Assert.Equal(new Vector3(115, -475, 0), table.UI.P1.transform.localPosition);
        Input.mousePosition = new Vector3(1, 1, 0);
        Host.Step();
        Assert.Equal(new Vector3(350, -100, 0), table.UI.P1.transform.localPosition);

        Game_06_Peole ai = table.UI.P0;
        table.UI.Boll.transform.localPosition = new Vector3(-300, -300, 0);
        // With the puck in the lower half at x -300, after 6 s the AI mallet is within Speed of x
        // -300 at its Up bound of 870.
        Host.Run(6f);
        Assert.InRange(Vector3.Distance(new Vector3(-300, 870, 0), ai.transform.localPosition), 0, game.Mod.Speed);
        table.UI.Boll.transform.localPosition = new Vector3(-300, 300, 0);
        Host.Step();
        // Once the puck is in the AI's half, a single step moves the mallet from 870 to 867,
        // checked to 2 decimals.
        Assert.Equal(867, ai.transform.localPosition.y, 2);

        // While paused the AI mallet does not move, and it moves again on the first step after
        // Continue.
        game.OnOutButt();
        Vector3 before = ai.transform.localPosition;
        Host.Run(1f);
        Assert.Equal(before, ai.transform.localPosition);
        game.OnExitMenuContinuePress();
        Host.Step();
        Assert.NotEqual(before, ai.transform.localPosition);

        table.UI.Boll.transform.localPosition = new Vector3(450, -100, 0);
        // P1 hitting the puck at (450,-100) gives it a velocity of about (2000,0), checked to 1
        // decimal.
        Touch(table.UI.P1, table.UI.Boll);
        Vector2 v = table.UI.Boll.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(2000, v.x, 1);
        Assert.Equal(0, v.y, 1);
        game.OnOutButt();
        game.OnExitMenuExitPress();
        Assert.True(Host.RunUntil(() => Host.SceneName == "Lobby"));
        Assert.Equal(1, Time.timeScale);
    }
}
