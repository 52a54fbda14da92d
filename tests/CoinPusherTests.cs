/*
 * Builds the Go_08 coin-pusher scene and its Mn_08 menu from bare objects and plays them through
 * the host, sending trigger messages by hand in place of physics. Thing makes each pushable
 * prefab, and Build hangs the spawner, a three-reel slot bar, the invisible wall, the cat, the
 * coin drop button and the saved-layout area off the game. Tests cover a key win with keys paid,
 * running out of coins, stars and the wall, the slot bar, starting chests and prizes, the menu
 * counters, and saving then reloading a layout.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;
using SpNames = Game_08_Sp.SpNames;

public class CoinPusherTests : HostTest
{
    /// <summary>
    /// xUnit builds a new instance per test, so this resets the static start coins, start chests
    /// and load flag each time; a test may change them before Play.
    /// </summary>
    public CoinPusherTests()
    {
        Host.Scenes["Go_08"] = Build;
        Host.Scenes["Mn_08"] = Menu;
        Game_08.OpenLoad = false;
        Game_08_Mn._StartCoins = 50;
        Game_08_Mn._StartChests = 0;
    }

    /// <summary>
    /// Makes one pushable prefab tagged obj with a Rigidbody and collider, adds T, and lets wire
    /// hook the Game_08_Obj's end event to T's handler.
    /// </summary>
    static GameObject Thing<T>(string name, Action<T, Game_08_Obj> wire) where T : Component
    {
        GameObject g = Prefab(name);
        g.tag = "obj";
        g.AddComponent<Rigidbody>();
        Game_08_Obj obj = g.AddComponent<Game_08_Obj>();
        obj.GCollider = g.AddComponent<Collider>();
        wire(g.AddComponent<T>(), obj);
        return g;
    }

    static void Build()
    {
        Game_08 game = Fill(Obj<Game_08>("Game_08"));
        game.Mod = game.Add<Game_08_Mod>();
        game.PrizeDate = game.Add<Game_08_PrizeDate>();
        // Eight prizes, P0 to P7 with images prize0 to prize7; the prize test expects a chest of
        // level Lv to list prize(3 + Lv).
        game.PrizeDate.AllPrizeDate = Enumerable.Range(0, 8).Select(i => new Game_08_PrizeDate.PrizeDate { Name = "P" + i, ImName = "prize" + i }).ToArray();
        game.AllScore = new Game_08.Scores[8];
        game.tableTweenPosition = Obj<TweenPosition>("Table", game);
        Game_08.G8UI ui = game.UI;
        GameObject coin = Thing<Game_08_Coin>("Coin", (c, o) => o.ToEndEvent.AddListener(c.ToEnd));
        GameObject star = Thing<Game_08_Star>("Star", (c, o) => o.ToEndEvent.AddListener(c.ToEnd));
        GameObject ticket = Thing<Game_08_Ticket>("Ticket", (c, o) => o.ToEndEvent.AddListener(c.ToEnd));
        GameObject key = Thing<Game_08_Key>("Key", (c, o) => o.ToEndEvent.AddListener(c.ToDid));
        GameObject[] chests = Enumerable.Range(0, 5).Select(lv => Thing<game_08_Chest>("Chest" + lv, (c, o) => { c.Lv = lv; o.ToEndEvent.AddListener(c.ToEnd); })).ToArray();
        Game_08_Sp sp = Obj<Game_08_Sp>("Spawner", game);
        sp.SpTransform = Obj("Point", sp).transform;
        // Eight spawnable entries: coin, star, key, then chests of levels 0 to 4, so
        // StartChestDice's values 3 to 7 line up with the chests.
        sp.AllSpObj = new[] { coin, star, key }.Concat(chests).ToArray();
        ui.SpTransform = sp.transform;
        ui.InvisibleWall = Obj<Game_08_InvisibleWall>("Wall", game);
        ui.Cat = Obj<Game_08_Cat>("Cat", game);
        ui.Cat.An = ui.Cat.Add<SkeletonAnimation>();
        ui.Cat.Coll = Obj<Collider>("catcoll", ui.Cat, false);
        ui.CoinBar = Number("Coins", game);
        ui.So = Fill(Obj<Game_08_So>("So", game));
        ui.StartChestDice = game.Add<MDiceGame_08_SpNames>();
        ui.StartChestDice.AllT = Enumerable.Range(3, 5).Select(i => (SpNames)i).ToArray();
        ui.AllObj = Obj<Game_08_AllObj>("Area", game);
        ui.AllObj.ObjSpecies = new[] { coin, star, ticket };
        // The starting layout, one piece per line as name, position and rotation joined by
        // underscores; the key test expects exactly this coin and ticket.
        ui.AllObj.StartText = "Coin(Clone)_(0.5, 1.0, 1.2)_(0.0, 0.0, 0.0, 1.0)\nTicket(Clone)_(-0.5, 1.0, 1.4)_(0.0, 0.7, 0.0, 0.7)\n";
        ui.G = Obj<Game_08_Array>("G", game);
        ui.G.AllObjs = new[] { Obj<UIEventListener>("Resume", ui.G).gameObject, Obj("Menu", ui.G, false) };
        ui.ExitMenu = Obj("ExitMenu", game, false);
        Game_08_bar bar = ui.Bar = Obj<Game_08_bar>("Bar", game);
        bar.Dice = bar.Add<MDiceGame_08_SpNames>();
        // The bar's dice values 0 to 4 pair with the five reel image names, coin to cat.
        bar.Dice.AllT = Enumerable.Range(0, 5).Select(i => (SpNames)i).ToArray();
        bar.Loops = Enumerable.Range(0, 3).Select(i =>
        {
            Game_08_bar_loop loop = Obj<Game_08_bar_loop>("Reel" + i, bar);
            loop.ImNames = new[] { "coin", "star", "key", "chest", "cat" };
            loop.Im = loop.Add<UISprite>();
            loop.Tw = loop.Add<TweenPosition>();
            loop._Tw = loop.Add<TweenPosition>();
            loop.Tw.enabled = loop._Tw.enabled = false;
            loop.Tw.duration = 0.1f;
            loop.Tw.onFinished.Add(new EventDelegate(loop, "LoadNewIm"));
            return loop;
        }).ToArray();
        bar.CoinEvent.AddListener(game.SpObj_Coins);
        bar.ChestEvent.AddListener(() => game.SpObj_Chest(0));
        game.UI = ui;
        Game_08_SpButt drop = Obj<Game_08_SpButt>("Drop", game);
        drop.Add<UIEventListener>();
        drop.Cam = Obj<Camera>("Camera", game);
        game.coinSpwanButton = drop.gameObject;
        Obj<Game_08_SceneDirector>("Director").game08 = game;
    }

    static void Menu()
    {
        Game_08_Mn mn = Obj<Game_08_Mn>("Mn_08");
        mn.Mod = mn.Add<Game_08_Mod>();
        mn.NumberBarCoin = Number("Coins", mn);
        mn.NumberBarChest = Number("Chests", mn);
        mn.Butts = Enumerable.Range(0, 3).Select(i => Obj<UIEventListener>("Butt" + i, mn)).ToArray();
        mn.UIButts = Enumerable.Range(0, 4).Select(i => Obj<UIEventListener>("Count" + i, mn)).ToArray();
    }

    static T[] Spawned<T>() where T : Component { return All<T>().Where(c => c.name.EndsWith("(Clone)")).ToArray(); }

    /// <summary>The host's physics: the object falls off the front, through "EndColl".</summary>
    static void FallOff(Component obj)
    {
        // One EndColl object is shared across calls, given a Collider only if it has none.
        GameObject end = GameObject.Find("EndColl") ?? Obj("EndColl");
        obj.SendMessage("OnTriggerEnter", end.GetComponent<Collider>() ?? end.AddComponent<Collider>());
    }

    [Fact]
    public void KeyPushedOffWinsAndPaysIt()
    {
        Play("Go_08", "player-one");
        Game_08 game = Find<Game_08>();
        Assert.Equal(new[] { "Coin(Clone)", "Ticket(Clone)" }, Spawned<Game_08_Obj>().Select(o => o.name));
        Assert.Empty(Spawned<Game_08_Key>());
        Host.Run(0.5f);
        // One frame of C held is what brings a key in; the next line expects exactly one.
        Input.Set(KeyCode.C, true);
        Host.Step();

        FallOff(Spawned<Game_08_Key>().Single());
        Assert.False(game.coinSpwanButton.activeSelf);
        AssertPaidAndBack(game, 1, 1);
    }

    [Fact]
    public void DropsCountAndRunningOutOfCoinsEndsAfterFifteenSeconds()
    {
        Play("Go_08");
        Game_08 game = Find<Game_08>();
        Assert.Equal(50, game.NowCoins);
        game.NowCoins = 1;
        Input.mousePosition = new Vector3(0.15f, 0, 0);
        game.coinSpwanButton.SendMessage("OnClick");
        // Clicking at mouse x 0.15 puts the spawn point at x -0.7 and z -0.5; Assert.Equal
        // compares through Vector3.Equals, which allows a 1e-5 difference.
        Assert.Equal(new Vector3(-0.7f, game.SpY, -0.5f), game.UI.SpTransform.localPosition);
        Assert.Equal(0, game.NowCoins);
        game.coinSpwanButton.SendMessage("OnClick");
        Assert.Single(Spawned<Game_08_Coin>(), c => !c.PlaySo);

        Host.Run(10f);
        FallOff(Spawned<Game_08_Coin>()[0]);
        FallOff(Spawned<Game_08_Ticket>()[0]);
        // A coin falling off counts in slot 0 and a ticket in slot 2, and the coin pays one coin
        // back, from 0 to 1.
        Assert.Equal(1, game.AllScore[0].Score);
        Assert.Equal(1, game.AllScore[2].Score);
        Assert.Equal(1, game.NowCoins);
        Host.Run(10f);
        Assert.False(game.loseDialog.activeSelf);

        game.coinSpwanButton.SendMessage("OnClick");
        // After spending the last coin, the loss comes between 14.9 and 15.1 seconds later.
        Host.Run(14.9f);
        Assert.False(game.loseDialog.activeSelf);
        Host.Run(0.2f);
        Assert.True(game.loseDialog.activeSelf);
        Assert.Equal(0, Vault.EarnedKey());
    }

    [Fact]
    public void StarsPayAndPushOnceAndRecordsOpenTheWall()
    {
        Play("Go_08");
        Game_08 game = Find<Game_08>();
        GameObject star = UnityEngine.Object.Instantiate(game.UI.SpTransform.GetComponent<Game_08_Sp>().AllSpObj[1]);
        FallOff(star.transform);
        // Pushed off twice, the star still pays StarPower and counts once, and moves the table
        // tween's target z to 2.
        FallOff(star.transform);
        Assert.Equal(50 + game.StarPower, game.NowCoins);
        Assert.Equal(1, game.AllScore[1].Score);
        Assert.Equal(2, game.tableTweenPosition.to.z);

        Assert.Equal(game.Mod.MaxChest, game.InvisibleWallTime.Length);
        // With thresholds 2 and 4, three CoinDom calls raise the wall to 1 and six raise it to 2.
        game.InvisibleWallTime = new[] { 2, 4 };
        Game_08_Coin coin = Spawned<Game_08_Coin>()[0];
        for (int i = 0; i < 3; i++) coin.CoinDom();
        Assert.Equal(1, game.UI.InvisibleWall.N);
        for (int i = 0; i < 3; i++) coin.CoinDom();
        Assert.Equal(2, game.InvisibleWallLV);
        Assert.Equal(2, game.UI.InvisibleWall.N);

        Host.Run(0.5f);
        // Half a second later there is exactly one key to push off; without a player the win is
        // token-free and pays no key.
        FallOff(Spawned<Game_08_Key>().Single());
        Assert.True(game.winDialogTokenFree.activeSelf);
        Assert.Equal(0, Vault.EarnedKey());
    }

    [Fact]
    public void SlotBarPaysThreeAlikeThenClosesAndRunsOutOfChests()
    {
        Play("Go_08");
        Game_08 game = Find<Game_08>();
        Game_08_bar bar = game.UI.Bar;
        int jackpots = 0, closed = 0;
        bar.JackpotEvent.AddListener(() => jackpots++);
        bar.BarCloseEvent.AddListener(() => closed++);
        int coins = Spawned<Game_08_Coin>().Length;

        // With only the first weight non-zero every reel stops on coin; the jackpot lands between
        // 4.9 and 6.1 seconds after Open.
        bar.Dice.mAllInt = new[] { 1, 0, 0, 0, 0 };
        bar.Open();
        Host.Run(4.9f);
        Assert.Equal(0, jackpots);
        Host.Run(1.2f);
        Assert.All(bar.Loops, l => Assert.Equal("coin", l.Im.spriteName));
        Assert.Equal(1, jackpots);
        // The jackpot spawns BarCoin more coins, and NowCoins reads 80 against the starting 50.
        Assert.Equal(coins + game.Mod.BarCoin, Spawned<Game_08_Coin>().Length);
        Assert.Equal(80, game.NowCoins);
        Host.Run(5f);
        Assert.Equal(1, closed);

        bar.ChestTime = 1;
        // With one chest left, the chest jackpot drops one chest, uses up ChestTime and sets the
        // chest weight to 0.
        bar.Dice.mAllInt = new[] { 0, 0, 0, 1, 0 };
        bar.Open();
        Host.Run(6.1f);
        Assert.Single(Spawned<game_08_Chest>());
        Assert.Equal(0, bar.ChestTime);
        Assert.Equal(0, bar.Dice.mAllInt[3]);
        Assert.Equal(2, jackpots);

        int misses = 0;
        bar.uJackpotEvent.AddListener(() => misses++);
        // Three cats count as a miss on uJackpotEvent, not as a jackpot.
        bar.Dice.mAllInt = new[] { 0, 0, 0, 0, 1 };
        bar.Open();
        Host.Run(6.1f);
        Assert.Equal(1, misses);
        Assert.Equal(2, jackpots);
    }

    [Fact]
    public void NewGameDropsTheStartingChestsAndThePrizeScreenListsThem()
    {
        Game_08_Mn._StartChests = 3;
        Play("Go_08");
        Game_08 game = Find<Game_08>();
        Assert.Equal(game.Mod.MaxChest + 3, game.InvisibleWallTime.Length);
        Host.Run(1f);
        game_08_Chest[] chests = Spawned<game_08_Chest>();
        Assert.Equal(3, chests.Select(c => c.Lv).Distinct().Count());

        foreach (game_08_Chest c in chests) FallOff(c);
        Game_08_PrizeArray prizes = Obj<Game_08_PrizeArray>("Prizes");
        prizes.AllPrizeBar = Enumerable.Range(0, 5).Select(i => Obj<Game_08_PrizeBar>("Bar" + i, prizes, false)).ToArray();
        foreach (Game_08_PrizeBar b in prizes.AllPrizeBar) { b.Im = b.Add<UISprite>(); b.Number = Number("N", b); }
        prizes.Open();
        // Only the active bars are compared, sorted, against prize(3 + Lv) per chest; e.g. chests
        // of levels 0, 2 and 4 list prize3, prize5 and prize7.
        Assert.Equal(chests.Select(c => "prize" + (3 + c.Lv)).OrderBy(n => n), prizes.AllPrizeBar.Where(b => b.gameObject.activeSelf).Select(b => b.Im.spriteName).OrderBy(n => n));

        Game_08_EndUI end = Obj<Game_08_EndUI>("End");
        end.Butts = new[] { Obj<UIEventListener>("Ok", end), Obj<UIEventListener>("See", end) };
        Host.Step();
        // The See button loads the menu scene on the following frame.
        end.Butts[1].SendMessage("OnClick");
        Host.Step();
        Assert.Equal("Mn_08", Host.SceneName);
    }

    [Fact]
    public void MenuCountsWhileHeldAndStartsNewOrQuits()
    {
        Host.Load("Mn_08");
        Host.Step();
        Game_08_Mn mn = Find<Game_08_Mn>();
        Assert.False(mn.Butts[0].gameObject.activeSelf);
        Assert.Equal(100, Game_08_Mn.StartCoins);
        Press(mn.UIButts[0], true);
        // Holding Count0 for 0.55 s adds 5, from 100 to 105, and the coin bar shows it.
        Host.Run(0.55f);
        Press(mn.UIButts[0], false);
        Assert.Equal(105, Game_08_Mn.StartCoins);
        Assert.Equal("105", Shown(mn.NumberBarCoin));
        Press(mn.UIButts[1], true);
        // Twelve seconds of Count1 takes the coins down to 0 and no lower.
        Host.Run(12f);
        Press(mn.UIButts[1], false);
        Assert.Equal(0, Game_08_Mn.StartCoins);
        // A second of Count2 gives 5 chests, and a second of Count3 takes them back to 0.
        Press(mn.UIButts[2], true);
        Host.Run(1f);
        Press(mn.UIButts[2], false);
        Assert.Equal(5, Game_08_Mn.StartChests);
        Press(mn.UIButts[3], true);
        Host.Run(1f);
        Press(mn.UIButts[3], false);
        Assert.Equal(0, Game_08_Mn.StartChests);

        // Butts[2] asks the host to quit and Butts[1] starts a new game, so OpenLoad stays false.
        mn.Butts[2].SendMessage("OnClick");
        Assert.True(Host.QuitRequested);
        mn.Butts[1].SendMessage("OnClick");
        Host.Step();
        Assert.Equal("Go_08", Host.SceneName);
        Assert.False(Game_08.OpenLoad);
    }

    [Fact]
    public void LeavingSavesTheLayoutAndContinueLaysItOutAgain()
    {
        // Switching to a culture with comma decimals checks that the layout survives saving and
        // loading under it.
        System.Globalization.CultureInfo.CurrentCulture = CommaDecimals();
        Play("Go_08");
        Game_08 game = Find<Game_08>();
        Game_08_Obj[] laid = Spawned<Game_08_Obj>();
        // Each laid piece is sent into the area's trigger by hand, in place of physics.
        foreach (Game_08_Obj o in laid) game.UI.AllObj.SendMessage("OnTriggerEnter", o.GCollider);
        Input.Set(KeyCode.Escape, true);
        Host.Step();
        Assert.True(game.UI.ExitMenu.activeSelf);
        game.OnExitMenuContinuePress();
        game.OnOutButt();
        game.OnExitMenuExitPress();
        Assert.Equal(game.UI.AllObj.GetText(), PlayerPrefs.GetString("play"));
        string[] before = laid.Select(o => o.name + o.transform.position + o.transform.rotation).ToArray();
        Assert.True(Host.RunUntil(() => Host.SceneName == "Lobby"));

        Host.Load("Mn_08");
        Host.Step();
        Game_08_Mn mn = Find<Game_08_Mn>();
        Assert.True(mn.Butts[0].gameObject.activeSelf);
        mn.Butts[0].SendMessage("OnClick");
        Assert.True(Game_08.OpenLoad);
        Host.Step();
        // The comparison goes through the Vector3 and Quaternion ToString, which round to one
        // decimal, so the reload only has to match to that precision.
        Assert.Equal(before, Spawned<Game_08_Obj>().Select(o => o.name + o.transform.position + o.transform.rotation));
        Assert.Empty(Spawned<game_08_Chest>());
        // A loaded game drops no starting chests, yet a key still arrives within half a second.
        Host.Run(0.5f);
        Assert.Single(Spawned<Game_08_Key>());
    }
}
