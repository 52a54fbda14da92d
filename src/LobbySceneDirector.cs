using System.Collections;
using UnityEngine;

/// <summary>
/// Connects the lobby to Master: a chosen game is started through Master, and the exit button hands
/// control back to the native app.
/// </summary>
public class LobbySceneDirector : SceneDirector
{
    public Lobby lobby;

    public override IEnumerator InitialSceneAsync(Master master)
    {
        m_master = master;
        lobby.onGameStart = OnGameStart;
        lobby.onExitToNative = OnExitToNative;
        lobby.Initialize();

        yield return null;

        if(onReady != null) onReady();
    }

    public override bool CleanUpScene()
    {
        return true;
    }

    public override void UpdateChestKeyDisplay()
    {
        lobby.UpdateChestKeyDisplay();
    }

    void OnGameStart(string sceneName)
    {
        m_master.StartSwitchScene(sceneName);
    }

    void OnExitToNative()
    {
        Sparrow.ExitToNative();
    }
}
