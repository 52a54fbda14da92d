/*
 * Starts the Game_05 scene for the Master. It wires the game's end and key callbacks, then starts
 * the game in token-free mode when Poster reports no access token. After one frame it locks the
 * screen to landscape-left and fires onReady. On end the Master returns to Lobby in portrait;
 * earned keys go to Vault.
 */
using System.Collections;
using UnityEngine;

public class Game_05_SceneDirector : SceneDirector
{
    public Game_05 game05;

    public override IEnumerator InitialSceneAsync( Master master )
    {
        m_master = master;

        game05.onEndGame = OnEndGame;
        game05.onPlayerGotKeys = OnPlayerGotKeys;
        // Token-free mode is on exactly when there is no access token, so the game pays no keys in
        // that mode.
        game05.Initialize( !Poster.HasAccessToken() );
        yield return null;

        // All autorotation flags are cleared so the landscape-left orientation set here stays
        // fixed.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;

        if ( onReady != null )
            onReady();
    }

    public override bool CleanUpScene()
    {
        return true;
    }

    private void OnEndGame()
    {
        m_master.StartSwitchScene( "Lobby", ScreenOrientation.Portrait );
    }

    private void OnPlayerGotKeys( int n )
    {
        Vault.AddEarnedKey( n );
    }
}
