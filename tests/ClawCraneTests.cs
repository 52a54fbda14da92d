/*
 * Builds the Go_02 claw-crane scene from bare objects and plays it through the host, pressing its
 * three buttons and sending trigger messages by hand in place of physics. Build wires an arm tween
 * lowering 800 units that reports back through TwIsOK, two grips, a lift and two doll detectors,
 * plus five slots that travel along ten shared points, each holding a doll. Tests cover the win
 * and keys, scoring only with both detectors, sideways limits, the countdown and its pause, and
 * slots refilling after a dropped doll.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class ClawCraneTests : HostTest
{
    public ClawCraneTests() { Host.Scenes["Go_02"] = Build; }

    static GameObject Doll(Component parent)
    {
        GameObject d = Obj("Doll", parent);
        d.tag = "doll";
        Game_02_obj o = d.AddComponent<Game_02_obj>();
        o.Coll2d = d.AddComponent<Collider2D>();
        d.AddComponent<Rigidbody2D>();
        o.f = Obj("f", o);
        o.ScoreBar = Number("Score", Obj("Bar", o).transform);
        o.An = Obj<ChAn>("An", o);
        o.An.An = o.An.Add<SkeletonAnimation>();
        o.An.Add<MeshRenderer>();
        return d;
    }

    static void Build()
    {
        Game_02 game = Fill(Obj<Game_02>("Game_02"));
        game.Mod = game.Add<Game_02_Mod>();
        Obj<TweenPosition>("_p", Obj("p", Obj("d", game).transform).transform).enabled = false;
        game.ButtG = Obj("ButtG", game, false);
        game.Butt = Obj("Butt", game);
        foreach (string b in new[] { "b0", "b1", "b2" }) Obj<UIEventListener>(b, game.Butt.transform);
        game.End = Obj<Game_02_EndArray>("End", game);

        Game_02_Clip clip = game.Clip = Obj<Game_02_Clip>("Clip", game);
        TweenPosition arm = clip.Tw = Obj<TweenPosition>("Arm", clip);
        arm.from = new Vector3(0, 0, 0);
        arm.to = new Vector3(0, -800, 0);
        arm.enabled = false;
        // UITweener.current is the tween whose onFinished is running, so TwIsOK receives the arm
        // tween itself.
        EventDelegate.Add(arm.onFinished, () => clip.TwIsOK(UITweener.current));
        clip.Tws = new UITweener[] { Obj<TweenRotation>("Left", arm), Obj<TweenRotation>("Right", arm) };
        clip.EndTw = Obj<TweenPosition>("Lift", clip);
        // The grip rotations and the lift start disabled and take 0.3 seconds each.
        foreach (UITweener t in clip.Tws.Concat(new[] { clip.EndTw })) { t.enabled = false; t.duration = 0.3f; }
        clip.LanObj = Obj("Lan", game).transform;
        clip.Detects = new[] { Obj<ColliderDetect>("D0", arm), Obj<ColliderDetect>("D1", arm) };
        foreach (ColliderDetect d in clip.Detects) d.ToTag = "doll";
        clip.NumberObj = SpNumberPrefab().gameObject;

        GameObject[] points = Enumerable.Range(0, 10).Select(i => Obj("P" + i, game)).ToArray();
        // Point i sits at x = -500 + 100i and y -700, so P0 is at -500 and P9 at 400.
        for (int i = 0; i < points.Length; i++) points[i].transform.localPosition = new Vector3(-500 + 100 * i, -700, 0);
        GameObject prefab = Doll(Prefab("Dolls").transform);
        game.AllBox = Enumerable.Range(0, 5).Select(k =>
        {
            Game_02_Criterium box = Obj<Game_02_Criterium>("Box" + k, game);
            box.Add<UIPanel>().depth = 5;
            // All five slots share one points array; slot k starts at point k.
            box.AllP = points;
            box.NowP = k;
            box.Tw = box.Add<TweenTransform>();
            box.Tw.enabled = false;
            box.PObj = prefab;
            box.Obj = Doll(box);
            box._obj = box.Obj.GetComponent<Game_02_obj>();
            box._obj.belongCriterium = box;
            box.Objd = Obj("Objd", box);
            box.Objd.AddComponent<Collider2D>();
            return box.gameObject;
        }).ToArray();
        Obj<Game_02_SceneDirector>("Director").game02 = game;
    }

    static Transform Button(Game_02 game, string name) { return game.Butt.transform.Find(name); }

    /// <summary>Holds b0, and releases it with the doll (if any) between both detectors.</summary>
    static void Grab(Game_02 game, Game_02_obj doll)
    {
        Press(Button(game, "b0"), true);
        Host.Run(0.2f);
        // OnTriggerStay2D is sent to each detector in place of physics; with a null doll the claw
        // closes on nothing.
        if (doll != null) foreach (ColliderDetect d in game.Clip.Detects) Touch(d, doll, "OnTriggerStay2D");
        Press(Button(game, "b0"), false);
        Host.Run(1.5f);
    }

    static Game_02_obj DollOf(Game_02 game, int box) { return game.AllBox[box].GetComponent<Game_02_Criterium>()._obj; }

    [Fact]
    public void FiveDollsGrabbedWinAndPayKeys()
    {
        Play("Go_02", "player-one");
        Game_02 game = Find<Game_02>();

        for (int i = 0; i < 5; i++) Grab(game, DollOf(game, i));
        Host.Run(0.5f);

        Assert.Equal(5, game.Score);
        AssertPaidAndBack(game);
    }

    [Fact]
    public void ClawLowersRaisesAndScoresOnlyADollBothDetectorsHold()
    {
        Play("Go_02");
        Game_02 game = Find<Game_02>();
        Transform arm = game.Clip.Tw.transform;

        Press(Button(game, "b0"), true);
        Host.Run(0.5f);
        // Half a second in, the arm is partway down its 0 to -800 travel.
        Assert.InRange(arm.localPosition.y, -500, -300);
        Press(Button(game, "b0"), false);
        // ButtG shows while the claw finishes its round and hides once the arm is back at 0.
        Assert.True(game.ButtG.activeSelf);
        Host.Run(1.5f);
        Assert.Equal(0, arm.localPosition.y);
        Assert.False(game.ButtG.activeSelf);
        Assert.Equal(0, game.Score);

        Game_02_obj doll = DollOf(game, 0);
        // Only the first detector sees the doll, and before the grab, so the grab that follows
        // must not score.
        Touch(game.Clip.Detects[0], doll, "OnTriggerStay2D");
        Grab(game, null);
        Assert.Equal(0, game.Score);

        Grab(game, doll);
        Assert.Equal(1, game.Score);
        Assert.Contains(All<SpNumber>(), n => n.Nob == 1);
        Host.Run(1f);
        Assert.True(doll == null);
        Assert.False(game.winDialogTokenFree.activeSelf);
    }

    [Fact]
    public void ClawMovesSidewaysWithinItsLimits()
    {
        Play("Go_02");
        Game_02 game = Find<Game_02>();
        Press(Button(game, "b1"), true);
        Host.Run(3f);
        // Holding b1 for three seconds drives the claw left to its limit, between -592 and -582.
        Assert.InRange(game.Clip.transform.localPosition.x, -592, -582);
        Press(Button(game, "b1"), false);
        Press(Button(game, "b2"), true);
        Host.Run(0.5f);
        Press(Button(game, "b2"), false);
        float x = game.Clip.transform.localPosition.x;
        // Half a second of b2 moves it right, and it stays put once released.
        Assert.True(x > -560);
        Host.Run(0.5f);
        Assert.Equal(x, game.Clip.transform.localPosition.x);
    }

    [Fact]
    public void TimeCountsDownAndRunningOutLoses()
    {
        Play("Go_02", "player-one");
        Game_02 game = Find<Game_02>();
        Host.Run(5.05f);
        Assert.Equal("00:54", game.TimeLabel.text);
        // Opening the exit menu stops the countdown, so 00:54 holds over two seconds.
        game.OnOutButt();
        Host.Run(2f);
        Assert.Equal("00:54", game.TimeLabel.text);
        game.OnExitMenuContinuePress();
        Host.Run(56f);
        Assert.True(game.loseDialog.activeSelf);
        Assert.Equal("00:00", game.TimeLabel.text);
        Assert.Equal(0, Vault.EarnedKey());
        game.OnExitMenuExitPress();
        Assert.True(Host.RunUntil(() => Host.SceneName == "Lobby"));
    }

    [Fact]
    public void SlotsMoveAlongTheirPointsAndRefillADroppedDoll()
    {
        Play("Go_02");
        Game_02 game = Find<Game_02>();
        Game_02_Criterium box = game.AllBox[0].GetComponent<Game_02_Criterium>();
        Host.Run(0.5f);
        // Slot 0 starts at P0 (-500) and half a second later lies between -480 and -420, on its
        // way to P1 at -400; by 1.5 seconds it has arrived.
        Assert.InRange(box.transform.localPosition.x, -480, -420);
        Host.Run(1f);
        Assert.Equal(1, box.NowP);

        GameObject did = Obj("Did");
        did.tag = "Did";
        did.AddComponent<Collider2D>();
        // A collider tagged Did leaving the doll's trigger counts as the doll dropping out, and
        // the doll is gone a frame later.
        Touch(box._obj, did.transform, "OnTriggerExit2D");
        Host.Step();
        Assert.True(box._obj == null);
        // The slot gets its new doll only after travelling on to point 7, and that doll is worth 1
        // and linked back to the slot.
        Assert.True(Host.RunUntil(() => box.NowP == 7));
        Host.Step();
        Assert.True(box._obj != null);
        Assert.Equal(1, box._obj.Score);
        Assert.Equal(box, box._obj.belongCriterium);
    }
}
