/*
 * Builds the contents of three scenes in code and registers each builder in Host.Scenes under its
 * scene name, so loading a name runs the matching method. Start creates the lasting object that
 * holds Poster (pointed at Server), Sparrow, Vault and Master. Lobby fills the lobby's fields and
 * builds a game selector with one button per row of games. Go_03 builds the card game, using Fill
 * for the fields an inspector would set. The public helpers Obj, Add, Fill, Tap and NativeMessage
 * are what Program uses to build and touch these objects.
 */
using System.Linq;
using System.Reflection;
using com.pakhee.common;
using Newtonsoft.Json;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that Unity would load from its scene files, built in code: the first scene ("Start"),
/// the lobby and the card game, with the helpers a host needs to build and touch them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Read when the Start scene is built, not when Register runs, so Program can still replace it
    /// from the command line before loading "Start".
    /// </summary>
    public static string Server = "http://127.0.0.1:8080";

    public static void Register()
    {
        Host.Scenes["Start"] = Start;
        Host.Scenes["Lobby"] = Lobby;
        Host.Scenes["Go_03"] = Go_03;
    }

    /// <summary>
    /// The object is parented under parent's transform only when a parent is given; with active
    /// false it starts hidden, which is how dialogs are built until the scripts show them.
    /// </summary>
    public static GameObject Obj(string name, Component parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    public static T Obj<T>(string name, Component parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static T Add<T>(this Component c) where T : Component { return c.gameObject.AddComponent<T>(); }

    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>Fills what the inspector would for a game: dialogs, labels, audio sources and clips left empty.</summary>
    public static T Fill<T>(T b) where T : Component
    {
        // Only public instance fields are looked at; a field that already holds a value, other
        // than an empty array, is kept, so anything set before Fill survives.
        foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            object v = f.GetValue(b);
            if (v != null && !(v is System.Array a && a.Length == 0)) continue;
            System.Type t = f.FieldType;
            if (t == typeof(AudioClip)) f.SetValue(b, Clip(f.Name));
            else if (t == typeof(AudioClip[])) f.SetValue(b, Enumerable.Range(0, 12).Select(i => Clip(f.Name + i)).ToArray());
            else if (t == typeof(AudioSource)) f.SetValue(b, b.Add<AudioSource>());
            else if (t == typeof(UILabel)) f.SetValue(b, Obj<UILabel>(f.Name, b));
            else if (t == typeof(GameObject) && (f.Name.Contains("ialog") || f.Name.Contains("Menu") || f.Name.Contains("TokenFree"))) f.SetValue(b, Obj(f.Name, b, false));
        }
        return b;
    }

    /// <summary>A finger on the object: press, release, click; nothing when its collider is off.</summary>
    public static void Tap(Component c)
    {
        // A Collider2D that is present but disabled blocks the tap, while an object with no
        // Collider2D at all still receives it.
        Collider2D coll = c.GetComponent<Collider2D>();
        if (coll != null && !coll.enabled) return;
        // Press, release, then click, each sent to every component on the object, which is how
        // UIEventListener's handlers fire.
        c.SendMessage("OnPress", true);
        c.SendMessage("OnPress", false);
        c.SendMessage("OnClick");
    }

    /// <summary>A message from the native app, encrypted as Sparrow reads it.</summary>
    public static string NativeMessage(string eventType, string accessToken)
    {
        // The message is serialized to JSON with eventType and data.accesstoken and encrypted with
        // Master's AES_KEY and IV, the same pair Program uses to decrypt what the app sends back.
        NativeMessage msg = new NativeMessage { eventType = eventType, data = new NativeMessage.Data { accesstoken = accessToken } };
        return new CryptLib().encrypt(JsonConvert.SerializeObject(msg), Master.AES_KEY, Master.IV);
    }

    static void Start()
    {
        // All four components sit on one object; Master's Awake marks it to survive scene loads,
        // so these services outlive the Start scene.
        GameObject g = Obj("Master");
        g.AddComponent<Poster>().serverAddress = Server;
        g.AddComponent<Sparrow>();
        g.AddComponent<Vault>();
        g.AddComponent<Master>();
    }

    /// <summary>
    /// Each row gives key, scene name, title and info, in that order, as mapped in Lobby;
    /// Initialize hides a game whose key has the value 0 in the parameters.
    /// </summary>
    static readonly string[][] games =
    {
        new[] { "GameStarCatcher", "Go_01", "Star catcher", "Move the catcher under the falling stars." },
        new[] { "GameDollGrabbing", "Go_02", "Claw crane", "Lower the claw and grab five dolls in time." },
        new[] { "GameCardMemory", "Go_03", "Card memory", "Open the cards two by two and find every pair." },
        new[] { "GameParkour", "Go_04", "Runner", "Change lanes and jump through the gifts." },
        new[] { "GameBirdHunt", "Go_05", "Bird hunt", "Tap the birds before time runs out." },
        new[] { "GameTableHocky", "Go_06", "Table hockey", "Score seven goals against the computer." },
        new[] { "GamePushCoin", "Go_08", "Coin pusher", "Drop coins and push the key off the table." },
    };

    static void Lobby()
    {
        // The fields are filled as the inspector would fill them; Waiting, both info dialogs and
        // the connection error dialog start inactive.
        Lobby lobby = Obj<Lobby>("Lobby");
        lobby.lobbyInfoMain = "Pick a game and win keys for your chests.";
        lobby.lobbyInfoChest = "Chests you own that are still closed.";
        lobby.lobbyInfoKey = "Keys open chests.";
        lobby.connectionErrorMsg = "Cannot reach the server.";
        lobby.chestNumText = Obj<Text>("ChestNum", lobby);
        lobby.keyNumText = Obj<Text>("KeyNum", lobby);
        lobby.exitButton = Obj("ExitButton", lobby);
        lobby.chestKeyInfo = Obj("ChestKeyInfo", lobby);
        lobby.bodyAnimator = Obj<Animator>("Body", lobby);
        lobby.waiting = Obj("Waiting", lobby, false);
        lobby.infoDialog = Obj<LobbyInfoDialog>("InfoDialog", lobby, false);
        lobby.infoDialog.content = Obj<Text>("Content", lobby.infoDialog);
        lobby.gameInfoDialog = Obj<LobbyGameInfoDialog>("GameInfoDialog", lobby, false);
        lobby.gameInfoDialog.title = Obj<Text>("Title", lobby.gameInfoDialog);
        lobby.gameInfoDialog.desc = Obj<Text>("Desc", lobby.gameInfoDialog);
        lobby.connectionErrorDialog = Obj("ConnectionErrorDialog", lobby, false);
        lobby.themeAudioSource = lobby.Add<AudioSource>();
        lobby.sfxAudioSource = lobby.Add<AudioSource>();
        lobby.infoSound = Clip("info");
        lobby.startSound = Clip("start");

        LobbyGameSelector selector = lobby.gameSelector = Obj<LobbyGameSelector>("GameSelector", lobby);
        // Each button is named by its key, and its onClick goes to OnGameButton, which matches the
        // clicked GameObject back to its entry.
        selector.games = games.Select(d =>
        {
            UIEventListener button = Obj<UIEventListener>(d[0], selector);
            button.onClick += selector.OnGameButton;
            return new LobbyGameSelector.Game { key = d[0], sceneName = d[1], title = d[2], info = d[3], button = button.gameObject };
        }).ToArray();

        // Master's OnSceneLoaded finds this director; without one, the lobby's InitialSceneAsync
        // would never run.
        Obj<LobbySceneDirector>("Director").lobby = lobby;
    }

    static void Go_03()
    {
        // Fill sees the component before Mod, Dice, the label and the cards are set, and fills
        // only the types it knows.
        Game_03 game = Fill(Obj<Game_03>("Game_03"));
        game.Mod = game.Add<Game_03_Mod>();
        game.Dice = game.Add<mDiceString>();
        game.Dice.AllT = new[] { "a", "b", "c", "d", "e" };
        game.remainedCountLabel = Obj<UILabel>("RemainedCount", game);
        // Eight cards, each with its own listener and an enabled collider so Tap reaches it, plus
        // a child holding a Game_03_CardAn and a SkeletonAnimation that links back to the card.
        game.AllObj = Enumerable.Range(0, 8).Select(i =>
        {
            Game_03_Obj card = Obj<Game_03_Obj>("Card" + i, game);
            card.Butt = card.Add<UIEventListener>();
            card.Coll = card.Add<Collider2D>();
            card.An = Obj<Game_03_CardAn>("An", card);
            card.An.Obj = card;
            card.An.An = card.An.Add<SkeletonAnimation>();
            return card;
        }).ToArray();
        // As in Lobby, the director is what lets Master start this scene.
        Obj<Game_03_SceneDirector>("Director").game03 = game;
    }
}
