using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in has one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world per test, the game's server started once, and the app started through Master.</summary>
public abstract class HostTest : IDisposable
{
    protected static readonly ChestServer Server = ChestServer.Start(0, AppContext.BaseDirectory);
    protected int allowedErrors;

    protected HostTest()
    {
        Host.Reset();
        Poster.SetAccessToken(string.Empty);
        UnityEngine.Random.InitState(7);
        Scenes.Server = Server.Address;
        Scenes.Register();
    }

    public virtual void Dispose() { Assert.Equal(allowedErrors, Host.ErrorCount); }

    protected static IEnumerable<T> All<T>() { return Host.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray(); }

    static GameObject prefabs;

    /// <summary>An object kept under the scene's inactive prefab root: it gets no messages, its copies do.</summary>
    protected static GameObject Prefab(string name)
    {
        if (!prefabs) prefabs = Scenes.Obj("Prefabs", null, false);
        return Scenes.Obj(name, prefabs.transform);
    }

    protected static GetNumberIm Number(string name, Component parent)
    {
        GetNumberIm n = Scenes.Obj<GetNumberIm>(name, parent);
        n.Add<UIGrid>();
        n.N = Prefab("Digit");
        n.N.AddComponent<UISprite>();
        return n;
    }

    /// <summary>A locale that writes a comma before the decimals and a dot between thousands.</summary>
    protected static CultureInfo CommaDecimals()
    {
        CultureInfo c = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        c.NumberFormat.NumberDecimalSeparator = ",";
        c.NumberFormat.NumberGroupSeparator = ".";
        return c;
    }

    /// <summary>The digits a number bar shows.</summary>
    protected static string Shown(GetNumberIm n) { return string.Concat(n.AllN.Select(d => d.GetComponent<UISprite>().spriteName)); }

    protected static SpNumber SpNumberPrefab()
    {
        SpNumber n = Prefab("SpNumber").AddComponent<SpNumber>();
        n.Number = Prefab("Digit");
        n.Number.AddComponent<UISprite>();
        n.InOf = Scenes.Obj("Grid", n);
        n.InOf.AddComponent<UIGrid>();
        n.Tws = new UITweener[] { n.Add<TweenPosition>() };
        n.Tws[0].enabled = false;
        return n;
    }

    /// <summary>The host's physics: a trigger or collision message with the other object's collider.</summary>
    protected static void Touch(Component target, Component other, string message = "OnTriggerEnter2D")
    {
        target.SendMessage(message, other.GetComponent<Collider2D>());
    }

    protected static void Press(Component button, bool state) { button.SendMessage("OnPress", state); }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>Starts the app; with a token, as the native app launches it with an "open" message; earned: keys already in Vault.</summary>
    protected Master Boot(string token = null, int earned = 0)
    {
        if (token != null) Host.IntentExtras["scorpio"] = Scenes.NativeMessage("open", token);
        Host.Load("Start");
        Vault.AddEarnedKey(earned);
        Host.Step();
        return Find<Master>();
    }

    /// <summary>Starts the app, then switches to the scene through Master as the lobby does, until its director is ready.</summary>
    protected void Play(string scene, string token = null)
    {
        Master master = Boot();
        if (token != null) Poster.SetAccessToken(token);
        Host.Run(0.1f);
        master.StartSwitchScene(scene);
        Host.RunUntil(() => Host.SceneName == scene);
        Host.Run(0.1f);
    }

    /// <summary>The win dialog shows the keys paid into Vault, and its confirm goes back to the lobby.</summary>
    protected static void AssertPaidAndBack(MonoBehaviour game, int min = 1, int max = 5)
    {
        Type t = game.GetType();
        Assert.True(((GameObject)t.GetField("winDialog").GetValue(game)).activeSelf);
        int keys = int.Parse(((UILabel)t.GetField("WinDialogKeyNumLabel").GetValue(game)).text);
        Assert.InRange(keys, min, max);
        Assert.Equal(keys, Vault.EarnedKey());
        t.GetMethod("OnWinDialogConfirmButton").Invoke(game, null);
        Assert.True(Host.RunUntil(() => Host.SceneName == "Lobby"));
    }

    protected Lobby LobbyIn()
    {
        Lobby lobby = null;
        Assert.True(Host.RunUntil(() => (lobby = Find<Lobby>()) != null && (lobby.bodyAnimator.GetBool("BringIn") || lobby.connectionErrorDialog.activeSelf)));
        Host.Run(0.1f);
        return lobby;
    }
}
