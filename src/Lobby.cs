/*
 * Drives the lobby. With an access token, it runs a chain of server steps: upload any earned keys,
 * read the chest and key counts, fetch game parameters if useServerGameParams is set, then bring
 * in the menu. Each step records itself as usingConnectionAction, so the retry button re-runs
 * whichever step last failed. Any failure or non-success reply shows the connection-error dialog.
 * Without a token, it hides the exit button and the chest/key info and brings in the menu with no
 * parameters. The start button hands the selected scene to onGameStart once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;

using Assets.Game_08;

public class Lobby : MonoBehaviour {

    /// <summary>
    /// Texts that the matching info buttons show in infoDialog.
    /// </summary>
    public string lobbyInfoMain = string.Empty;
    public string lobbyInfoChest = string.Empty;
    public string lobbyInfoKey = string.Empty;
    public string connectionErrorMsg = string.Empty;
    /// <summary>
    /// When false, the parameter request is skipped and the game selector gets null parameters.
    /// </summary>
    public bool useServerGameParams = true;

    public Action<string> onGameStart;
    public Action onExitToNative;

    // chestKeyInfo

    public Text chestNumText;
    public Text keyNumText;

    public GameObject exitButton;
    public GameObject chestKeyInfo;

    public Animator bodyAnimator;
    public GameObject waiting;

    public LobbyInfoDialog infoDialog;
    public LobbyGameInfoDialog gameInfoDialog;
    public GameObject connectionErrorDialog;

    public AudioSource themeAudioSource;
    public AudioSource sfxAudioSource;

    public LobbyGameSelector gameSelector;

    public AudioClip infoSound;
    public AudioClip startSound;

    /// <summary>
    /// Makes sure the menu animation, selector setup and theme music run only once. For example,
    /// pressing C after the menu is in does nothing.
    /// </summary>
    private bool hasBringInMenu;
    /// <summary>
    /// Blocks a second game start after the first press.
    /// </summary>
    private bool hasGameStart;

    /// <summary>
    /// The server step that a retry should repeat. A successful reply sets it to null, and the next
    /// step in the chain then records itself.
    /// </summary>
    private Action usingConnectionAction;
    /// <summary>
    /// Ignores extra retry presses until a reply or failure clears it.
    /// </summary>
    private bool isRetryingConnection;

    private void Update()
    {
        // The C key brings in the menu at once, without server parameters.
        if (Input.GetKeyUp(KeyCode.C))
        {
            BringInMenu(null);
        }
    }

    public void Initialize()
    {
        if (Poster.HasAccessToken())
        {
            if (Vault.EarnedKey() > 0)
            {
                // Case: 順轉先完成，選關卡完成，再次回來
                // Or: 關卡一打完，元件一初始化就有 EarnedKey 可兌換
                UploadEarnedKey();
            }
            else
            {
                // Case: 順轉離開，買鑰匙，再次進來。

                UpdateChestKeyDisplay();
            }
        }
        else
        {
            // Poster does not has an AccessToken. Switch into Tokenless Mode
            
            InitialTokenFreeMode();
        }
    }

    private void UploadEarnedKey()
    {
        // Recorded first, so a retry repeats this upload.
        usingConnectionAction = UploadEarnedKey;

        if (Poster.HasAccessToken())
        {
            Console.Out("UploadEarnedKey");

            // Handlers are set just before each request, so replies go to this step's handler.
            Poster.onConnectionKaboom = OnConnectionKaboom;
            Poster.onReceiveAddChestKeys = OnReceiveAddChestKeys;
            // Sends the whole locally earned key count in one request.
            Poster.AddChestKeys(Vault.EarnedKey());
        }
        else
        {
            Console.OutWarning("Oops! Poster does not has an accessToken. UploadEarnedKey failed.");
        }
    }

    private void OnReceiveAddChestKeys(Poster.Status status)
    {
        // Any reply hides the error dialog and ends the retry lock.
        connectionErrorDialog.SetActive(false);
        isRetryingConnection = false;

        if (status == Poster.Status.Success)
        {
            usingConnectionAction = null;
            // Local keys are cleared only after the server confirms them, so a failed upload keeps
            // them for the next try.
            Vault.ConsumeEarnedKey();
            // Continues the chain by refreshing the displayed counts.
            UpdateChestKeyDisplay();
        }
        else
        {
            Console.OutWarning("Oops! OnReceiveAddChestKeys status: " + status);
            // The refused request stays the retry action, as after a lost connection.
            OnConnectionKaboom();
        }
    }

    public void UpdateChestKeyDisplay()
    {
        // Recorded first, so a retry repeats this query.
        usingConnectionAction = UpdateChestKeyDisplay;

        if (Poster.HasAccessToken())
        {
            Poster.onConnectionKaboom = OnConnectionKaboom;
            Poster.onReceiveInquireChestAndKey = OnReceiveInquireChestAndKey;
            Poster.InquireChestAndKey();
        }
        else
        {
            Console.OutWarning("Oops! Poster does not has an accessToken. UpdateChestKeyDisplay failed.");
        }
    }

    public void InitialTokenFreeMode()
    {
        // Token-free mode has no server account, so the exit button and the chest/key counts are
        // hidden.
        exitButton.SetActive(false);
        chestKeyInfo.SetActive(false);
        BringInMenu(null); // 不向 Server 現取參數
    }

    private void OnReceiveInquireChestAndKey(Poster.Status status, int chestCount, int keyCount)
    {
        // Any reply hides the error dialog and ends the retry lock.
        connectionErrorDialog.SetActive(false);
        isRetryingConnection = false;

        if (status == Poster.Status.Success)
        {
            usingConnectionAction = null;
            chestNumText.text = chestCount.ToString();
            keyNumText.text = keyCount.ToString();

            // Either continues to the parameter request or shows the menu with null parameters.
            if (useServerGameParams)
            {
                UpdateGameParam();
            }
            else
            {
                BringInMenu(null);
            }
        }
        else
        {
            Console.OutWarning("Oops! OnReceiveAddChestKeys status: " + status);
            // The refused request stays the retry action, as after a lost connection.
            OnConnectionKaboom();
        }
    }

    private void UpdateGameParam()
    {
        // Recorded first, so a retry repeats the parameter fetch.
        usingConnectionAction = UpdateGameParam;

        if (Poster.HasAccessToken())
        {
            Poster.onConnectionKaboom = OnConnectionKaboom;
            Poster.onReceiveGameParam = OnReceiveGameParam;
            Poster.GameParam();
        }
        else
        {
            Console.OutWarning("Oops! Poster does not has an accessToken. UpdateChestKeyDisplay failed.");
        }
    }

    private void OnReceiveGameParam(Poster.Status status, Dictionary<string, int> param)
    {
        // Any reply hides the error dialog and ends the retry lock.
        connectionErrorDialog.SetActive(false);
        isRetryingConnection = false;

        if (status == Poster.Status.Success)
        {
            usingConnectionAction = null;
            // This is the last step; the server's parameters go to the game selector.
            BringInMenu(param);
        }
        else
        {
            Console.OutWarning("Oops! OnReceiveAddChestKeys status: " + status);
            // The refused request stays the retry action, as after a lost connection.
            OnConnectionKaboom();
        }
    }

    private void BringInMenu(Dictionary<string, int> param)
    {
        if (!hasBringInMenu)
        {
            hasBringInMenu = true;

            // The animator's "BringIn" bool starts the menu's entry animation.
            bodyAnimator.SetBool("BringIn", true);
            
            // Receives null in token-free mode or when server parameters are not used.
            gameSelector.Initialize(param);

            // Invoke looks the method up by name, so renaming PlayThemeBGM breaks the delayed
            // start.
            Invoke("PlayThemeBGM", 1.3f);
        }
    }

    private void PlayThemeBGM()
    {
        themeAudioSource.volume = 0.5f;
        themeAudioSource.Play();
    }

    private void FadeOutThemeBGM()
    {
        // Fades to silence over 0.5 s, then stops the source so it does not keep playing muted.
        themeAudioSource.DOFade(0.0f, 0.5f).OnComplete(() => { themeAudioSource.Stop(); });
    }

    private void OnConnectionKaboom()
    {
        // usingConnectionAction is left as it is, so the retry button knows which step to repeat.
        connectionErrorDialog.SetActive(true);
        isRetryingConnection = false;
    }

    public void OnRetryConnectionButton()
    {
        if (!isRetryingConnection)
        {
            // The lock is set before the request, so a double press sends only one request. A
            // reply or failure handler clears it.
            isRetryingConnection = true;
            if (usingConnectionAction != null)
            {
                usingConnectionAction();
            }
        }
    }

    public void OnStartButton()
    {
        // Starts only once, and only when a listener is attached.
        if (onGameStart != null && ! hasGameStart)
        {
            hasGameStart = true;

            FadeOutThemeBGM();

            // The selector's selected game provides the scene name to load.
            onGameStart(gameSelector.selectingGame.sceneName);

            sfxAudioSource.PlayOneShot(startSound);
        }
    }

    public void OnExitButton()
    {
        // Tell the native UI to take the control over

        if (onExitToNative != null)
        {
            // Does nothing if no listener is attached.
            onExitToNative();
        }
    }

    public void OnLobbyInfoButton()
    {
        infoDialog.SetupAndShow(lobbyInfoMain);

        sfxAudioSource.PlayOneShot(infoSound);
    }

    public void OnInfoDialogButton()
    {
        infoDialog.Hide();

        sfxAudioSource.PlayOneShot(infoSound);
    }

    public void OnGameInfoButton()
    {
        // The dialog shows the title and info of the game currently selected in the selector.
        gameInfoDialog.SetupAndShow(gameSelector.SelectingGameTitleStr(), gameSelector.SelectingGameInfoStr());
        sfxAudioSource.PlayOneShot(infoSound);
    }

    public void OnCloseGameInfoButton()
    {
        gameInfoDialog.Hide();
        sfxAudioSource.PlayOneShot(infoSound);
    }

    public void OnChestInfoButton()
    {
        infoDialog.SetupAndShow(lobbyInfoChest);

        sfxAudioSource.PlayOneShot(infoSound);
    }

    public void OnKeyInfoButton()
    {
        infoDialog.SetupAndShow(lobbyInfoKey);

        sfxAudioSource.PlayOneShot(infoSound);
    }
}
