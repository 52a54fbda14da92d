/*
 * Drives one scripted run of the app with no player. It registers the code-built scenes and, when
 * a token is given, plants an encrypted "open" intent for it. It then loads "Start" and waits for
 * Master to bring in the lobby. From the lobby it selects the card game by its button, starts it,
 * taps the cards one A value at a time, confirms the win and waits for the lobby again. ShowLobby
 * is the shared check before and after the game, and either failure ends the run with exit code 1.
 */
using System.Linq;
using com.pakhee.common;
using UnityEngine;

/// <summary>
/// Starts the app as Unity would, with an "open" message from the native app carrying the token
/// given on the command line (none: token-free mode), and plays one card game from the lobby.
/// Usage: Example [token] [server address]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string token = args.Length > 0 ? args[0] : null;
        if (args.Length > 1) Scenes.Server = args[1];
        Scenes.Register();
        // Set before Host.Load, so the extra is already in place when Sparrow reads the launch
        // intent during the first scene's Start; with no token the key stays absent.
        if (token != null) Host.IntentExtras["scorpio"] = Scenes.NativeMessage("open", token);

        Host.Load("Start");
        if (!ShowLobby()) return 1;

        Lobby lobby = Object.FindObjectOfType<Lobby>();
        // The tap reaches UIEventListener.onClick and then LobbyGameSelector.OnGameButton, which
        // makes Go_03 the selected game; First throws if no game has that scene name.
        Scenes.Tap(lobby.gameSelector.games.First(g => g.sceneName == "Go_03").button.transform);
        System.Console.WriteLine("Start: " + lobby.gameSelector.SelectingGameTitleStr());
        lobby.OnStartButton();
        Host.RunUntil(() => Host.SceneName == "Go_03" && Host.Frame > 0);
        Host.Run(0.1f);

        Game_03 game = Object.FindObjectOfType<Game_03>();
        // Every card sharing one A value is tapped back to back, then the game gets 0.1 s before
        // the next value.
        foreach (IGrouping<string, Game_03_Obj> pair in game.AllObj.GroupBy(c => c.A))
        {
            foreach (Game_03_Obj card in pair) Scenes.Tap(card);
            Host.Run(0.1f);
        }
        Host.RunUntil(() => game.winDialog.activeSelf || game.winDialogTokenFree.activeSelf);
        System.Console.WriteLine(game.winDialog.activeSelf
            ? "Card memory won: " + game.WinDialogKeyNumLabel.text + " keys"
            : "Card memory won (token-free: no keys)");
        game.OnWinDialogConfirmButton();
        Host.RunUntil(() => Host.SceneName == "Lobby");
        if (!ShowLobby()) return 1;

        lobby = Object.FindObjectOfType<Lobby>();
        if (!lobby.exitButton.activeSelf)
        {
            System.Console.WriteLine("Exit button hidden (token-free mode)");
            return 0;
        }
        lobby.OnExitButton();
        object[] sent = Host.SentIntents.Last();
        System.Console.WriteLine("Native app received: " + new CryptLib().decrypt((string)sent[1], Master.AES_KEY, Master.IV));
        return 0;
    }

    static bool ShowLobby()
    {
        Lobby lobby = null;
        // The assignment inside the condition keeps the last Lobby found for the checks below; the
        // wait ends once the menu is brought in or the connection error dialog shows.
        Host.RunUntil(() => (lobby = Object.FindObjectOfType<Lobby>()) != null
            && (lobby.bodyAnimator.GetBool("BringIn") || lobby.connectionErrorDialog.activeSelf));
        // A Lobby showing its error dialog, or no Lobby at all, counts as failure and gives false.
        if (lobby == null || !lobby.bodyAnimator.GetBool("BringIn"))
        {
            System.Console.WriteLine(lobby != null && lobby.connectionErrorDialog.activeSelf
                ? "The lobby shows its connection error: the server at " + Scenes.Server + " is not running or refused the token"
                : "No menu: the lobby did not load");
            return false;
        }
        System.Console.WriteLine(Master.HasAccessToken() ? "Lobby (token mode)" : "Lobby (token-free mode)");
        if (lobby.chestKeyInfo.activeSelf)
            System.Console.WriteLine("  chests " + lobby.chestNumText.text + ", keys " + lobby.keyNumText.text);
        System.Console.WriteLine("  games: " + string.Join(", ", lobby.gameSelector.games.Where(g => g.button.activeSelf).Select(g => g.title)));
        System.Console.WriteLine("  menu in: " + lobby.bodyAnimator.GetBool("BringIn"));
        return true;
    }
}
