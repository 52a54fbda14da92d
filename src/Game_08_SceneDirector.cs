/*
 * Connects Game_08 to the scene flow. InitialSceneAsync stores the master, hooks up the end-game
 * and key callbacks, and starts the game in token-less mode when Poster has no access token. It
 * then waits one frame and signals onReady. Ending the game switches to "Lobby", and earned keys
 * are credited to Vault.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Assets.Game_08;

public class Game_08_SceneDirector : SceneDirector
{
    // Inspector

    public Game_08 game08;

    public override IEnumerator InitialSceneAsync(Master master)
    {
        m_master = master;

        // The callbacks are assigned before Initialize, so they are in place from the game's
        // start.
        game08.onEndGame = OnEndGame;
        game08.onPlayerGotKeys = OnPlayerGotKeys;
        game08.Initialize( ! Poster.HasAccessToken() ); // Token-less 模式

        // Waits one frame before reporting that the scene is ready.
        yield return null;

        if (onReady != null)
            onReady();
    }

    public override bool CleanUpScene()
    {
        return true;
    }

    private void OnEndGame()
    {
        m_master.StartSwitchScene("Lobby");
    }

    private void OnPlayerGotKeys(int n)
    {
        Vault.AddEarnedKey(n);
    }
}
