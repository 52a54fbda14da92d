/*
 * Starts the Game_06 scene. It wires the end and key callbacks, enables token-free mode when there
 * is no access token, waits a frame and fires onReady. It leaves the screen orientation unchanged,
 * and on end it switches the Master to Lobby.
 */
using System.Collections;
using UnityEngine;

public class Game_06_SceneDirector : SceneDirector
{
    public Game_06 game06;

    public override IEnumerator InitialSceneAsync( Master master )
    {
        m_master = master;

        game06.onEndGame = OnEndGame;
        game06.onPlayerGotKeys = OnPlayerGotKeys;
        game06.Initialize( !Poster.HasAccessToken() );
        yield return null;

        if ( onReady != null )
            onReady();
    }

    public override bool CleanUpScene()
    {
        return true;
    }

    private void OnEndGame()
    {
        m_master.StartSwitchScene( "Lobby" );
    }

    private void OnPlayerGotKeys( int n )
    {
        Vault.AddEarnedKey( n );
    }
}
