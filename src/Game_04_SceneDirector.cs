using UnityEngine;
using System.Collections;

public class Game_04_SceneDirector : SceneDirector {
	
	public Game_04 game04;

	/// <summary>
	/// Connects Game_04 to the Master scene flow. An end of game switches to "Lobby", and won keys
	/// go to Vault. The round runs token-free when Poster reports no access token. onReady is
	/// signalled one frame after Initialize.
	/// </summary>
	public override IEnumerator InitialSceneAsync (Master master)
	{
		m_master = master;
		game04.onEndGame = OnEndGame;
		game04.onPlayerGotKeys = OnPlayerGotKeys;
		// Both callbacks are assigned before Initialize, so any win or lose from here on can reach
		// them.
		game04.Initialize (!Poster.HasAccessToken ());
		yield return null;
		if (onReady != null)
			onReady ();
	}

	public override bool CleanUpScene ()
	{
		return true;
	}

	private void OnEndGame(){
		m_master.StartSwitchScene ("Lobby");
	}

	private void OnPlayerGotKeys(int n){
		Vault.AddEarnedKey (n);
	}
}
