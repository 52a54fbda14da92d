/*
 * Connects Game_03 to the Master scene flow. An end of game switches to "Lobby", and won keys go
 * to Vault. The round runs token-free when Poster reports no access token. onReady is signalled
 * one frame after Initialize.
 */
using UnityEngine;
using System.Collections;

public class Game_03_SceneDirector : SceneDirector {
	
	public Game_03 game03;

	public override IEnumerator InitialSceneAsync (Master master)
	{
		m_master = master;
		game03.onEndGame = OnEndGame;
		game03.onPlayerGotKeys = OnPlayerGotKeys;
		// Both callbacks are assigned first so they are in place before any dialog can fire them.
		game03.Initialize (!Poster.HasAccessToken ());
		yield return null;
		if (onReady != null)
			onReady ();
	}

	public override bool CleanUpScene ()
	{
		return true;
	}

	private void OnEndGame(){
		// Every exit path in Game_03 (both dialogs and the exit menu) leads here.
		m_master.StartSwitchScene ("Lobby");
	}

	private void OnPlayerGotKeys(int n){
		// Only called outside token-free mode, with 1 to 5 keys.
		Vault.AddEarnedKey (n);
	}
}
