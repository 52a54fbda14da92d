/*
 * Gives Game_01 its end and reward callbacks and starts it token-free when Poster reports no
 * access token. It then fires onReady a frame later. Ending returns to Lobby, and earned keys go
 * to Vault.
 */
using System.Collections;
using UnityEngine;

public class Game_01_SceneDirector : SceneDirector
{
    public Game_01 game01;

    public override IEnumerator InitialSceneAsync(Master master)
    {
        m_master = master;
        game01.onEndGame = OnEndGame;
        game01.onPlayerGotKeys = OnPlayerGotKeys;
        game01.Initialize(!Poster.HasAccessToken());

        yield return null;

        if(onReady != null) onReady();
    }

    public override bool CleanUpScene()
    {
        return true;
    }

    void OnEndGame()
    {
        m_master.StartSwitchScene("Lobby");
    }

    void OnPlayerGotKeys(int n)
    {
        Vault.AddEarnedKey(n);
    }
}
