/*
 * Boots the app through HostTest against the shared ChestServer and checks what the lobby shows
 * with a token, with no token, with an unreachable server and with a refused token, then its
 * dialogs, game start and native messages. Each test waits in LobbyIn until the lobby either
 * brings its body in or shows the connection error. The server's data outlives each test, so
 * balances are read first and compared relative to that, and values a test changes are set back.
 */
using System.Linq;
using System.Net;
using com.pakhee.common;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests : HostTest
{
    [Fact]
    public void TokenModeUploadsEarnedKeysThenShowsBalanceThenOffersTheServersGames()
    {
        // Earlier tests may have uploaded keys, so the expected balance is this count plus the two
        // keys earned here.
        int keys = Server.Get("accounts[0].keys");
        // With a token, the two keys waiting in Vault must move to the server: Vault drops to 0
        // and the key label shows the old count plus 2.
        Boot("player-one", earned: 2);
        Lobby lobby = LobbyIn();

        Assert.True(lobby.bodyAnimator.GetBool("BringIn"));
        Assert.Equal(0, Vault.EarnedKey());
        Assert.Equal(keys + 2, Server.Get("accounts[0].keys"));
        Assert.Equal((keys + 2).ToString(), lobby.keyNumText.text);
        Assert.Equal("3", lobby.chestNumText.text);
        Assert.True(lobby.exitButton.activeSelf);
        // Only the games the server offers keep active buttons, and they are compared in the
        // selector's order.
        Assert.Equal(new[] { "Go_01", "Go_02", "Go_03", "Go_04", "Go_05", "Go_06" },
            lobby.gameSelector.games.Where(g => g.button.activeSelf).Select(g => g.sceneName));
    }

    [Fact]
    public void TokenFreeModeHidesExitAndCountsAndOffersEveryGame()
    {
        // Without a token the lobby hides the exit button and the counts, keeps every game
        // available and selects the star catcher first.
        Boot();
        Lobby lobby = LobbyIn();

        Assert.False(Master.HasAccessToken());
        Assert.False(lobby.exitButton.activeSelf);
        Assert.False(lobby.chestKeyInfo.activeSelf);
        Assert.True(lobby.bodyAnimator.GetBool("BringIn"));
        Assert.All(lobby.gameSelector.games, g => Assert.True(g.button.activeSelf));
        Assert.Equal("GameStarCatcher", lobby.gameSelector.selectingGame.key);
    }

    [Fact]
    public void FailedConnectionShowsErrorAndRetryRepeatsTheFailedStep()
    {
        // Port 0 lets the OS pick a free port; the listener is stopped at once so the app's first
        // connection there fails.
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Scenes.Server = "http://127.0.0.1:" + port;
        Boot("player-one", earned: 2);
        Lobby lobby = LobbyIn();

        Assert.True(lobby.connectionErrorDialog.activeSelf);
        Assert.False(lobby.bodyAnimator.GetBool("BringIn"));
        Assert.Equal(2, Vault.EarnedKey());

        // A server now answers on that port; retrying must redo the upload, so Vault empties and
        // the balance reads 5 once the two keys are added.
        ChestServer late = ChestServer.Start(port, System.AppContext.BaseDirectory);
        try
        {
            lobby.OnRetryConnectionButton();
            Assert.True(Host.RunUntil(() => lobby.bodyAnimator.GetBool("BringIn")));
            Assert.False(lobby.connectionErrorDialog.activeSelf);
            Assert.Equal(0, Vault.EarnedKey());
            Assert.Equal(5, late.Get("accounts[0].keys"));
            Assert.Equal("5", lobby.keyNumText.text);
        }
        finally { late.Stop(); }
    }

    /// <summary>
    /// With or without earned keys, a refused token leaves Vault as it was, and retrying with a
    /// good token adds exactly that count, zero included.
    /// </summary>
    [Theory]
    [InlineData(2)]
    [InlineData(0)]
    public void RefusedTokenShowsErrorAndRetryRepeatsTheRefusedStep(int earned)
    {
        int keys = Server.Get("accounts[0].keys");
        Boot("nobody", earned);
        Lobby lobby = LobbyIn();

        Assert.True(lobby.connectionErrorDialog.activeSelf);
        Assert.False(lobby.bodyAnimator.GetBool("BringIn"));
        Assert.Equal(earned, Vault.EarnedKey());

        // The token is changed before retrying, so the retry has to read the current token, not
        // the one given at boot.
        Poster.SetAccessToken("player-one");
        lobby.OnRetryConnectionButton();
        Assert.True(Host.RunUntil(() => lobby.bodyAnimator.GetBool("BringIn")));
        Assert.False(lobby.connectionErrorDialog.activeSelf);
        Assert.Equal(0, Vault.EarnedKey());
        Assert.Equal(keys + earned, Server.Get("accounts[0].keys"));
    }

    [Fact]
    public void InfoDialogsShowTheirTextsAndHide()
    {
        Boot();
        Lobby lobby = LobbyIn();

        // The three info buttons share one dialog and only swap its text, so it stays open until
        // OnInfoDialogButton.
        lobby.OnLobbyInfoButton();
        Assert.True(lobby.infoDialog.gameObject.activeSelf);
        Assert.Equal(lobby.lobbyInfoMain, lobby.infoDialog.content.text);
        lobby.OnChestInfoButton();
        Assert.Equal(lobby.lobbyInfoChest, lobby.infoDialog.content.text);
        lobby.OnKeyInfoButton();
        Assert.Equal(lobby.lobbyInfoKey, lobby.infoDialog.content.text);
        lobby.OnInfoDialogButton();
        Assert.False(lobby.infoDialog.gameObject.activeSelf);

        // The game info dialog takes its title and description from the selected fifth entry.
        Scenes.Tap(lobby.gameSelector.games[4].button.transform);
        lobby.OnGameInfoButton();
        Assert.True(lobby.gameInfoDialog.gameObject.activeSelf);
        Assert.Equal("Bird hunt", lobby.gameInfoDialog.title.text);
        Assert.Equal(lobby.gameSelector.games[4].info, lobby.gameInfoDialog.desc.text);
        lobby.OnCloseGameInfoButton();
        Assert.False(lobby.gameInfoDialog.gameObject.activeSelf);
    }

    [Fact]
    public void StartSwitchesOnceToTheSelectedGame()
    {
        int loads = 0;
        // This scene builder counts its loads, so a second switch caused by the double press would
        // show as 2.
        Host.Scenes["Go_04"] = () => { loads++; Scenes.Obj<Game_10_SceneDirector>("Director"); };
        Boot();
        Lobby lobby = LobbyIn();
        Host.Run(1.5f);
        Assert.True(lobby.themeAudioSource.isPlaying);

        Scenes.Tap(lobby.gameSelector.games[3].button.transform);
        lobby.OnStartButton();
        lobby.OnStartButton();
        Assert.Equal(1, Host.Sounds.Count(c => c == lobby.startSound));
        Host.Run(1f);

        Assert.Equal("Go_04", Host.SceneName);
        Assert.Equal(1, loads);
        Assert.Null(Find<Lobby>());
    }

    [Fact]
    public void NativeMessagesReachMasterAndTheNativeApp()
    {
        Boot();
        Lobby lobby = LobbyIn();
        GameObject master = GameObject.Find("Master");

        // A token sent while the lobby is open is expected to refresh its counts, here to one
        // chest.
        Host.IntentExtras["scorpio"] = Scenes.NativeMessage("sendAccessToken", "player-two");
        master.SendMessage("OnNewIntent");
        Assert.True(Master.HasAccessToken());
        Assert.True(Host.RunUntil(() => lobby.chestNumText.text == "1"));

        // Changed on the shared server and set back to 0 afterwards so later tests see the same
        // data.
        Server.Set("accounts[1].keys", 9);
        Host.IntentExtras["scorpio"] = Scenes.NativeMessage("open", "player-one");
        master.SendMessage("OnNewIntent");
        Assert.True(Host.RunUntil(() => lobby.keyNumText.text == "9"));
        Server.Set("accounts[1].keys", 0);

        Sparrow.ExitToNative();
        Sparrow.RequestToken();
        // The second element of each sent intent is decrypted with Master's key and IV into JSON;
        // the events must follow call order and all carry the Unity app URL.
        JObject[] sent = Host.SentIntents.Select(i => JObject.Parse(new CryptLib().decrypt((string)i[1], Master.AES_KEY, Master.IV))).ToArray();
        Assert.Equal(new[] { "open", "getAccessToken" }, sent.Select(m => (string)m["event"]));
        Assert.All(sent, m => Assert.Equal(Master.UNITY_APP_URL, (string)m["url"]));
        Assert.Equal("app://" + Master.NATIVE_APP_URL + "/", Host.SentIntents[0][3]);

        // Installation is read from Host's package list, so adding the package name flips the
        // answer.
        Assert.False(Sparrow.IsNativeAppInstalled());
        Host.InstalledPackages.Add(Master.ANDROID_NATIVE_PACKAGE_NAME);
        Assert.True(Sparrow.IsNativeAppInstalled());
    }
}
