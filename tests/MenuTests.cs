/*
 * Checks the game menus and the screens that lead into them: three menus read their settings from
 * a CSV table served by ChestServer and keep Start hidden until it loads, while the others only
 * wire a start button. The constructor registers scene builders in Host.Scenes for the menus and
 * for games that only need to be reached, and the static table field chooses which CSV a table
 * menu requests, so it has to be set before that menu's scene loads. PressAndRelease is the shared
 * ending: one sound on press, the game scene after release.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class MenuTests : HostTest
{
    public MenuTests()
    {
        // Empty builders let tests switch into these games and check the scene name without
        // building any of their content.
        foreach (string game in new[] { "Go_01", "Go_02", "Go_04", "Go_06" }) Host.Scenes[game] = () => { };
        Host.Scenes["Go_05"] = BirdHuntTests.Build;
        // The three table menus share one builder and differ only in their menu, table reader and
        // settings types.
        Host.Scenes["Mn_01"] = () => TableMenu<Game_01_Mn, Game_01_GetGoogleTab, Game_01_Mod>();
        Host.Scenes["Mn_02"] = () => TableMenu<Game_02_Mn, Game_02_GetGoogleTab, Game_02_Mod>();
        Host.Scenes["Mn_03"] = () => TableMenu<Game_03_Mn, Game_03_GetGoogleTab, Game_03_Mod>();
        Host.Scenes["Mn_04"] = () => Fill(Obj<Game_04_Mn>("Menu")).Butt = Obj<UIEventListener>("Start");
        Host.Scenes["Mn_05"] = () =>
        {
            Game_05_Mn mn = Obj<Game_05_Mn>("Menu");
            mn.So = Fill(mn.Add<Game_05_So>());
            mn.Mod = mn.Add<Game_05_Mod>();
            mn.BirdDice = BirdHuntTests.Birds(mn.Mod);
            mn.UI = new Game_05_Mn.UIObj { Butt = Obj<UIEventListener>("Start") };
        };
        Host.Scenes["Mn_06"] = () =>
        {
            Game_06_Mn mn = Obj<Game_06_Mn>("Menu");
            mn.Recorder = mn.Add<PlaySo>();
            mn.Recorder.Sos = new[] { new PlaySo.So { name = "按鈕", AC = Clip("button") } };
            mn.Butt = Obj<UIEventListener>("Start");
        };
    }

    static string table;

    /// <summary>A menu whose settings come from the online table that ChestServer serves.</summary>
    static void TableMenu<TMn, TTab, TMod>() where TMn : Component where TTab : GetGoogleTab where TMod : Component
    {
        TMn mn = Fill(Obj<TMn>("Menu"));
        // The menu has a single UIEventListener field; it gets a Start object created inactive,
        // which the test expects to become active only after the table has loaded.
        typeof(TMn).GetFields().Single(f => f.FieldType == typeof(UIEventListener)).SetValue(mn, Obj<UIEventListener>("Start", mn, false));
        TTab tab = mn.Add<TTab>();
        // The address reads table when the scene is built, so tests set table before Host.Load or
        // before a switch into a menu.
        tab.Url = Server.Address + "/tables/" + table;
        typeof(TTab).GetField("Mod").SetValue(tab, mn.Add<TMod>());
    }

    static void PressAndRelease(string game)
    {
        GameObject start = GameObject.Find("Start");
        Press(start.transform, true);
        // Pressing must play exactly one sound, which is why tests clear Host.Sounds when earlier
        // steps played any.
        Assert.Single(Host.Sounds);
        Press(start.transform, false);
        Host.Step();
        Assert.Equal(game, Host.SceneName);
    }

    [Theory]
    [InlineData("1", "0.2 0.5 30 2")]
    [InlineData("2", "50 150 40 80")]
    [InlineData("3", "45 250 20")]
    public void StartShowsOnceTheTableHasLoadedAndLoadsTheGame(string n, string values)
    {
        // Under a comma-decimal culture, parsing the table by the current culture would change
        // values like 0.2, so the settings are printed in invariant form and compared to the
        // expected line.
        CultureInfo.CurrentCulture = CommaDecimals();
        table = "Game_0" + n + ".csv";
        Host.Load("Mn_0" + n);
        GameObject start = Host.all.Single(g => g.name == "Start");
        Host.Step();
        // After one step the table has not arrived yet, so Start is still hidden.
        Assert.False(start.activeSelf);
        Assert.True(Host.RunUntil(() => start.activeSelf));

        Component mod = Host.all.Single(g => g.name == "Menu").GetComponents<Component>().Single(c => c.GetType().Name.EndsWith("_Mod"));
        // Joins every public settings field except TargetScore in the order reflection returns
        // them, e.g. "0.2 0.5 30 2" for the first table.
        Assert.Equal(values, string.Join(" ", mod.GetType().GetFields().Where(f => f.Name != "TargetScore").Select(f => Convert.ToString(f.GetValue(mod), CultureInfo.InvariantCulture))));
        PressAndRelease("Go_0" + n);
    }

    [Fact]
    public void UnreadableTableLeavesStartHidden()
    {
        table = "Missing.csv";
        // The missing table is expected to log one error, which Dispose then accepts.
        allowedErrors = 1;
        Host.Load("Mn_01");
        Assert.True(Host.RunUntil(() => Host.ErrorCount > 0));
        Assert.False(Host.all.Single(g => g.name == "Start").activeSelf);
        // Start stays hidden and the settings keep Speed at 0.1 when the table cannot be read.
        Assert.Equal(0.1f, Find<Game_01_Mod>().Speed);
    }

    [Fact]
    public void OtherMenusPlayASoundAndLoadTheirGame()
    {
        // Loading this menu is expected to reset a slowed time scale to 1.
        Time.timeScale = 0.5f;
        Host.Load("Mn_04");
        Assert.Equal(1, Time.timeScale);
        Host.Step();
        PressAndRelease("Go_04");

        Host.Load("Mn_05");
        // The bird menu spawns birds over time; after 2.5 s three are expected, and their sounds
        // are cleared so only the press sound counts.
        Host.Run(2.5f);
        Assert.Equal(3, All<Game_05_Obj>().Count());
        Host.Sounds.Clear();
        PressAndRelease("Go_05");

        Host.Load("Mn_06");
        Host.Step();
        Host.Sounds.Clear();
        PressAndRelease("Go_06");
    }

    [Fact]
    public void CardResultPanelsRunTheCountdownAndShowTheScore()
    {
        // Builds the card game's result panels by hand: an intro with a B0 button and a result
        // panel, with two number bars for the score.
        Play("Go_03");
        Game_03 game = Find<Game_03>();
        game.Score = 45;
        game.countdown = Obj<Countdown>("Countdown");
        game.countdown.NowTime = 40;
        Game_03_Array panels = Obj<Game_03_Array>("Panels");
        panels.AllObjs = new[] { Obj("Intro", panels), Obj("Result", panels, false) };
        Obj<UIEventListener>("B0", panels.AllObjs[0].transform);
        panels.AllObjs[1].AddComponent<UIEventListener>();
        panels.ScoreBar = Number("Score", panels);
        panels.ScorePBar = Number("ScoreP", panels);
        Host.Step();

        Press(panels.AllObjs[0].transform.Find("B0"), false);
        Assert.False(panels.AllObjs[0].activeSelf);
        // Closing the intro lets the countdown run from 40 to 38 in two seconds; opening the
        // result panel must freeze it there.
        Host.Run(2f);
        Assert.Equal(38, game.countdown.NowTime);
        panels.OnOffObj(1, true);
        Host.Run(2f);
        Assert.Equal(38, game.countdown.NowTime);
        Assert.Equal("45", Shown(panels.ScoreBar));
        // A score of 45 is expected to show 45 on one bar and 4 on the other.
        Assert.Equal("4", Shown(panels.ScorePBar));
        // The result press goes back to Mn_03, whose table reader takes this file name when it is
        // built.
        table = "Game_03.csv";
        Press(panels.AllObjs[1].transform, false);
        Host.Step();
        Assert.Equal("Mn_03", Host.SceneName);

        GameObject start = Host.all.Single(g => g.name == "Start");
        Assert.True(Host.RunUntil(() => start.activeSelf));
        Host.Sounds.Clear();
        PressAndRelease("Go_03");
        // The reloaded game is expected to hand out four distinct non-null A values among its
        // cards.
        Assert.Equal(4, Find<Game_03>().AllObj.Select(c => c.A).Distinct().Count(a => a != null));
    }

    [Fact]
    public void BirdResultButtonWakesTwoSecondsAfterTheScore()
    {
        // The result button's collider must stay off for the first 1.9 s after the score panel
        // opens and be on by 2.1 s.
        Play("Go_05");
        Game_05_G g = Find<Game_05>().UI.G;
        g.ScoreBar = Number("Score", g);
        g.AllObjs = new[] { Obj("Panel", g), Obj<Collider2D>("Button", g).gameObject };
        g.AllObjs[1].GetComponent<Collider2D>().enabled = false;
        Find<Game_05>().Score = 12;
        // Sending Obj1OpenEvent is the panel opening message; it also writes the score into the
        // bar.
        g.SendMessage("Obj1OpenEvent");
        Assert.Equal("12", Shown(g.ScoreBar));
        Host.Run(1.9f);
        Assert.False(g.AllObjs[1].GetComponent<Collider2D>().enabled);
        Host.Run(0.2f);
        Assert.True(g.AllObjs[1].GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void LanguagePopupListsKnownLanguagesAndSetsTheChoice()
    {
        try
        {
            // Known languages replace the popup's own items, the current language becomes its
            // value, and choosing an item sets Localization.language.
            Localization.knownLanguages = new[] { "English", "Deutsch" };
            Localization.language = "English";
            UIPopupList list = Obj<UIPopupList>("Languages");
            list.items.Add("Own");
            list.Add<LanguageSelection>();
            Host.Step();
            Assert.Equal(Localization.knownLanguages, list.items);
            Assert.Equal("English", list.value);
            list.value = "Deutsch";
            Assert.Equal("Deutsch", Localization.language);

            // Without known languages the popup keeps its own items.
            Localization.knownLanguages = null;
            list = Obj<UIPopupList>("Languages");
            list.items.Add("Own");
            list.Add<LanguageSelection>();
            Host.Step();
            Assert.Equal(new[] { "Own" }, list.items);
        }
        finally { Localization.language = "English"; }
    }
}
