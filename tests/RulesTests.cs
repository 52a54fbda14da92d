/*
 * Exercises the shared gameplay parts one by one: weighted dice, object arrays and panels that
 * switch children on and off, score and object bars with full and empty callbacks, timers, digit
 * sprite bars, press-and-release buttons, small detectors and the saved-layout reader. Each test
 * makes bare components with Make or Obj, fills their public fields and drives them by direct
 * calls, SendMessage, Host.Step or Host.Run, so timing follows the host's clock and
 * Time.timeScale. Callbacks record what they see at the moment they run, which lets the tests
 * check both what is reported and the order relative to the stored state.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class RulesTests : HostTest
{
    /// <summary>
    /// The object is named after the component type and sits at the root; passing false creates it
    /// inactive so fields can be set before it starts.
    /// </summary>
    static T Make<T>(bool active = true) where T : Component { return Obj<T>(typeof(T).Name, null, active); }

    [Fact]
    public void DicePicksByWeightWithoutRepeatsAndShufflesEveryItem()
    {
        mDiceString dice = Make<mDiceString>();
        dice.AllT = new[] { "a", "b", "c", "d" };
        // Weights 2, 0, 1, 0 allow only a and c, with a about two draws in three, so 300 draws
        // should give near 200 a's, checked within 170 to 230.
        dice.mAllInt = new[] { 2, 0, 1, 0 };
        string[] picks = Enumerable.Range(0, 300).Select(i => dice.GetT()).ToArray();
        Assert.Equal(new[] { "a", "c" }, picks.Distinct().OrderBy(s => s));
        Assert.InRange(picks.Count(p => p == "a"), 170, 230);
        // All-zero weights give -1.
        Assert.Equal(-1, dice.GetAInt(new[] { 0, 0, 0 }));
        // Running totals of 2, 0, 1 are 2, 2+0 = 2 and 2+0+1 = 3.
        Assert.Equal(new[] { 2, 2, 3 }, dice.LoadAllInt(new List<int> { 2, 0, 1 }));

        dice.mAllInt = new[] { 1, 1, 1, 1 };
        // With four equal weights three picks are always distinct; with weights 1, 0, 0 only a can
        // be picked.
        for (int i = 0; i < 50; i++) Assert.Equal(3, dice.RandomNotRepeatingInts(3).Distinct().Count());
        for (int i = 0; i < 50; i++) Assert.Equal("a", dice.RandomNotRepeatingInts(1, new[] { "a", "b", "c" }, new[] { 1, 0, 0 })[0]);
        string[] items = { "x", "y", "y", "z", "w" };
        // Sorting both sides shows the shuffle keeps every item, the duplicate y included.
        Assert.Equal(items.OrderBy(s => s), dice.Shuffle(items).OrderBy(s => s));
    }

    [Fact]
    public void UiArraySwitchesObjectsAndTellsOnlyRealChangesBeforeThem()
    {
        UI_Array array = Make<UI_Array>();
        array.AllObjs = Enumerable.Range(0, 4).Select(i => Obj("O" + i, array)).ToArray();
        List<string> told = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            int n = i;
            // Copying i into n gives each handler its own index; each entry records the index, the
            // requested state and the object's state when the handler runs.
            array.ObjDels[n] += b => told.Add(n + ":" + b + ":" + array.AllObjs[n].activeSelf);
        }
        array.OnOffObj(0, true);
        // Turning on an object that is already on reports nothing.
        Assert.Empty(told);
        array.OpenOnly(2);
        // OpenOnly(2) reports all four turning off, 2 included, then 2 turning on; each report
        // still sees the old state, so handlers run before the change.
        Assert.Equal(new[] { "0:False:True", "1:False:True", "2:False:True", "3:False:True", "2:True:False" }, told);
        Assert.Equal(new[] { false, false, true, false }, array.AllObjs.Select(o => o.activeSelf));
        // ContinuousObj(3, 1) reports only 1 turning on because 3 is already off, and
        // OnOffAll(true) then reports only 0 and 3.
        array.ContinuousObj(3, 1);
        Assert.Equal(new[] { false, true, true, false }, array.AllObjs.Select(o => o.activeSelf));
        array.OnOffAll(true);
        Assert.True(array.AllObjs.All(o => o.activeSelf));
        Assert.Equal(new[] { "1:True:False", "0:True:False", "3:True:False" }, told.Skip(5));
    }

    [Fact]
    public void ScoreBarPadsAndCallsAtMaxAndZeroBeforeStoring()
    {
        ScoreBar bar = Make<ScoreBar>();
        bar.ScoreText = Obj<UILabel>("Score", bar);
        bar.MaxScoreText = Obj<UILabel>("Max", bar);
        List<string> calls = new List<string>();
        // Each delegate records Now at call time, which shows it runs before the new value is
        // stored.
        bar.AllDel = () => calls.Add("all@" + bar.Now);
        bar.ZeroDel = () => calls.Add("zero@" + bar.Now);
        bar.Max = 20;
        bar.Now = 7;
        // Both numbers are written padded to three digits.
        Assert.Equal("007", bar.ScoreText.text);
        Assert.Equal("020", bar.MaxScoreText.text);
        // 25 passes Max 20, so AllDel runs while Now is still 7; then 0 triggers ZeroDel while Now
        // is still 25.
        bar.Now = 25;
        bar.Now = 0;
        Assert.Equal(new[] { "all@7", "zero@25" }, calls);
        // With Max at 0, setting 30 triggers neither delegate.
        bar.Max = 0;
        bar.Now = 30;
        Assert.Equal(2, calls.Count);

        ObjBar objs = Make<ObjBar>();
        objs.Objs = Enumerable.Range(0, 3).Select(i => Obj("O" + i, objs)).ToArray();
        objs.ZeroDel = () => calls.Add("none");
        objs.AllDel = () => calls.Add("full");
        // Number n shows the first n objects; 9 is clamped to 3 and calls the full delegate, -1 is
        // clamped to 0 and calls the empty one.
        objs.Number = 2;
        Assert.Equal(new[] { true, true, false }, objs.Objs.Select(o => o.activeSelf));
        objs.Number = 9;
        Assert.Equal(3, objs.Number);
        objs.Number = -1;
        Assert.Equal(0, objs.Number);
        Assert.True(objs.Objs.All(o => !o.activeSelf));
        Assert.Equal(new[] { "full", "none" }, calls.Skip(2));
    }

    [Fact]
    public void TimersTickAndStop()
    {
        Countdown countdown = Make<Countdown>();
        countdown.NumberBar = Number("Bar", countdown);
        List<float> ticks = new List<float>();
        countdown.Del += t => ticks.Add(t);
        // From 3 the countdown passes each value to Del down to 0, with the first value at start,
        // and its bar ends on 0.
        countdown.MaxTime = 3;
        countdown.GoD();
        Host.Run(5f);
        Assert.Equal(new float[] { 3, 2, 1, 0 }, ticks);
        Assert.Equal("0", Shown(countdown.NumberBar));
        // At half time scale the countdown is still expected to go from 3 to 2 within 1.05 s of
        // running.
        Time.timeScale = 0.5f;
        countdown.MaxTime = 3;
        countdown.GoD();
        Host.Run(1.05f);
        Assert.Equal(2, countdown.NowTime);
        Time.timeScale = 1;

        // Created inactive so Delay and Time are set before it starts: nothing fires in 0.9 s, and
        // by 2.1 s it has fired at 1, 1.5 and 2 s, each raising n, Del and TheEvent together.
        TimeLoop loop = Make<TimeLoop>(false);
        loop.Delay = 1;
        loop.Time = 0.5f;
        int calls = 0, events = 0;
        loop.Del += () => calls++;
        loop.TheEvent.AddListener(() => events++);
        loop.gameObject.SetActive(true);
        Host.Run(0.9f);
        Assert.Equal(0, loop.n);
        Host.Run(1.2f);
        Assert.Equal(3, loop.n);
        Assert.Equal(3, calls);
        Assert.Equal(3, events);

        SizeLoop size = Make<SizeLoop>();
        size.Time = 1;
        // Two steps put it at the first size, 0.25 s later it is at the second, and after 0.8 s
        // more it is back at the first with n at 2.
        Host.Step();
        Host.Step();
        Assert.Equal(size.Sizes[0], size.transform.localScale);
        Host.Run(0.25f);
        Assert.Equal(size.Sizes[1], size.transform.localScale);
        Host.Run(0.8f);
        Assert.Equal(size.Sizes[0], size.transform.localScale);
        Assert.Equal(2, size.n);
    }

    [Fact]
    public void NumberSpritesFollowTheirDigits()
    {
        GetNumberIm number = Number("Number", null);
        number.ImName = "n_";
        // Length 3 is a minimum: 4521 shows all four digits, 7 is padded to 007, and each sprite
        // name is ImName followed by the digit.
        number.Length = 3;
        number.Number = 4521;
        Assert.Equal("n_4n_5n_2n_1", Shown(number));
        number.Number = 7;
        Assert.Equal("n_0n_0n_7", Shown(number));
        Assert.Equal(7, number.Number);

        // Under a comma-decimal culture 2.5 must still split into sign, 2, point and 5 sprites.
        System.Globalization.CultureInfo.CurrentCulture = CommaDecimals();
        // The copy, not the inactive prefab, gets messages; its tween starts on the first step,
        // and once the 0.5 s tween has run the copy is expected to be destroyed, which Unity's ==
        // null reports.
        SpNumber sp = Object.Instantiate(SpNumberPrefab());
        sp.ImName = "plus";
        sp.PointName = "dot";
        sp.NumberNames = "d";
        sp.Nob = 2.5f;
        sp.Tws[0].duration = 0.5f;
        Host.Step();
        Assert.Equal(new[] { "plus", "d2", "dot", "d5" }, sp.InOf.transform.children.Select(c => c.GetComponent<UISprite>().spriteName));
        Assert.True(sp.Tws[0].enabled);
        Host.Run(0.55f);
        Assert.True(sp == null);
    }

    [Fact]
    public void PanelsShowAndHideWithTheirDelegatesAndTime()
    {
        UI_G g = Make<UI_G>();
        g.Tw = g.Add<TweenScale>();
        g.Add<UIWidget>();
        g.Objs = Enumerable.Range(0, 3).Select(i => Obj("O" + i, g)).ToArray();
        // With ChTime 0 changes are immediate; StartG(n) shows only object n, calls Dels[n] and
        // stops time, so the handler added after StartG(1) runs once.
        g.ChTime = 0;
        int opened = 0;
        g.StartG(1);
        g.Dels[2] += () => opened++;
        g.StartG(2);
        Assert.Equal(1, opened);
        Assert.Equal(new[] { false, false, true }, g.Objs.Select(o => o.activeSelf));
        Assert.Equal(0, Time.timeScale);
        // End restores time scale 1, fades the widget to alpha 0 and hides every object.
        g.End();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, g.GetComponent<UIWidget>().alpha);
        Assert.True(g.Objs.All(o => !o.activeSelf));

        UI_Obj panel = Make<UI_Obj>(false);
        List<string> calls = new List<string>();
        panel.OpenDel = () => calls.Add("open");
        panel._OpenDel = () => calls.Add("opened");
        panel.EndDel = () => calls.Add("end");
        panel._EndDel = () => calls.Add("ended");
        // The coroutine runs on g because the panel starts inactive; Open activates it at once,
        // and the expected calls after Open(1) and End(1) leave out ended.
        g.StartCoroutine(panel.Open(1));
        Assert.True(panel.gameObject.activeSelf);
        Host.Run(1.05f);
        panel.StartCoroutine(panel.End(1));
        Host.Run(1.05f);
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(new[] { "open", "opened", "end" }, calls);
    }

    [Fact]
    public void SmallPartsReactOnlyToWhatTheyWatch()
    {
        PlaySo so = Make<PlaySo>();
        so.Sos = new[] { new PlaySo.So { name = "a", AC = Clip("a") }, new PlaySo.So { name = "b", AC = Clip("b") } };
        // An unknown name plays nothing, so only b's clip is heard.
        so.Play("b");
        so.Play("c");
        Assert.Equal(new[] { so.Sos[1].AC }, Host.Sounds);

        ChAn an = Make<ChAn>();
        an.An = an.Add<SkeletonAnimation>();
        // Asking again for the running animation keeps the same state object; a new name replaces
        // it.
        an.Ch("run", true, 2);
        Spine.AnimationState state = an.An.state;
        an.Ch("run");
        Assert.Same(state, an.An.state);
        Assert.True(an.An.loop && an.An.timeScale == 2);
        an.Ch("jump");
        Assert.NotSame(state, an.An.state);

        ColliderDetect detect = Make<ColliderDetect>();
        detect.ToTag = "doll";
        Collider2D doll = Obj<Collider2D>("Doll"), wall = Obj<Collider2D>("Wall");
        doll.tag = "doll";
        // Only the watched tag counts: the wall neither sets Open nor clears it on exit.
        Touch(detect, wall, "OnTriggerStay2D");
        Assert.Null(detect.Open);
        Touch(detect, doll, "OnTriggerStay2D");
        Assert.Same(doll, detect.Open);
        Touch(detect, wall, "OnTriggerExit2D");
        Assert.Same(doll, detect.Open);
        Touch(detect, doll, "OnTriggerExit2D");
        Assert.Null(detect.Open);

        RayDetect ray = Make<RayDetect>();
        ray.ToTag = "doll";
        ray.f = ray.gameObject;
        ray.transform.localScale = new Vector3(2, 1, 1);
        Collider2D hit = wall;
        // The raycast reports distance 0.8; with x scale 2 the length is expected to be 0.4, which
        // is 0.8 / 2.
        Host.Raycast = (o, d) => new RaycastHit2D { collider = hit, distance = 0.8f };
        Host.Step();
        Assert.False(ray.Open);
        hit = doll;
        Host.Step();
        Assert.True(ray.Open);
        Assert.Equal(0.4f, ray.Leng, 4);

        PauseCon pause = Make<PauseCon>();
        List<bool> paused = new List<bool>();
        pause.OpenPause.AddListener(() => paused.Add(true));
        pause.ClosePause.AddListener(() => paused.Add(false));
        // Pause true and false map to OpenPause and ClosePause in that order.
        pause.SendMessage("OnApplicationPause", true);
        pause.SendMessage("OnApplicationPause", false);
        Assert.Equal(new[] { true, false }, paused);
    }

    [Fact]
    public void ButtonsChangeOnPressAndBackOnRelease()
    {
        ColorButt color = Make<ColorButt>();
        color.Sp = color.Add<UISprite>();
        color.colors = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
        ImButt im = Make<ImButt>();
        im.Sp = im.Add<UISprite>();
        im.Text = im.Add<UILabel>();
        im.Ims = new[] { "down", "up" };
        im.TextColors = color.colors;
        SizeButt size = Make<SizeButt>();
        size.Obj = Obj("Target");
        MouseCh mouse = Make<MouseCh>();
        mouse.Add<Camera>();
        mouse.Sp = Obj("Pointer");
        mouse.P = new Vector3(0, 10, 0);
        mouse.So = Clip("click");
        mouse.transform.localScale = new Vector3(2, 2, 2);
        Host.Step();

        foreach (Component b in new Component[] { color, im, size }) Press(b, true);
        // Holding the mouse at (5, 5) with P (0, 10) and scale 2 puts the pointer at (5, 25),
        // turns it, plays the click once and hides the cursor.
        Input.mousePosition = new Vector3(5, 5, 0);
        Input.Set("mouse0", true);
        Host.Step();
        // While pressed, the buttons show their first colour and sprite and the size button scales
        // its target to 1.1.
        Assert.Equal(1, color.Sp.color.r);
        Assert.Equal("down", im.Sp.spriteName);
        Assert.Equal(1, im.Text.color.r);
        Assert.Equal(1.1f, size.Obj.transform.localScale.x, 4);
        Assert.Equal(new Vector3(5, 25, 0), mouse.Sp.transform.position);
        Assert.NotEqual(Quaternion.identity.w, mouse.Sp.transform.rotation.w);
        Assert.Equal(new[] { mouse.So }, Host.Sounds);
        Assert.False(Cursor.visible);

        // Release returns each button to its second colour and sprite, scale 1 and the pointer's
        // rotation.
        foreach (Component b in new Component[] { color, im, size }) Press(b, false);
        Input.Set("mouse0", false);
        Host.Step();
        Assert.Equal(1, color.Sp.color.b);
        Assert.Equal("up", im.Sp.spriteName);
        Assert.Equal(1, size.Obj.transform.localScale.x);
        Assert.Equal(Quaternion.identity.w, mouse.Sp.transform.rotation.w);
    }

    [Fact]
    public void SavedLayoutStopsAtAnUnknownName()
    {
        Game_08_AllObj area = Make<Game_08_AllObj>();
        area.ObjSpecies = new[] { "Coin", "Star", "Ticket" }.Select(n => Prefab(n)).ToArray();
        // Each line is a name, a position and a rotation joined by underscores; Ball matches no
        // species and reading stops there, so only the Star is spawned.
        Game_08_LoadObj[] read = area.LoadText("Star(Clone)_(1.5, 2.0, -3.0)_(0.0, 0.7, 0.0, 0.7)\nBall(Clone)_(0.0, 0.0, 0.0)_(0.0, 0.0, 0.0, 1.0)\nCoin(Clone)_(0.0, 0.0, 0.0)_(0.0, 0.0, 0.0, 1.0)\n");
        Assert.Equal(new Vector3(1.5f, 2, -3), read[0].Position);
        Assert.Equal(0.7f, read[0].Rotation.y);
        area.SpObj(read);
        Assert.Equal(new[] { "Star(Clone)" }, Host.all.Where(g => g.activeInHierarchy && g.name.EndsWith("(Clone)")).Select(g => g.name));
    }
}
