/*
 * Stores the master, waits one frame and then signals onReady. OnEndGame switches to "Lobby",
 * OnPlayerGotKeys credits keys to Vault, and CleanUpScene always reports success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Assets.Game_10;
public class Game_10_SceneDirector : SceneDirector
{
	// Inspector
	
	public Game_10 game10;
	
	public override IEnumerator InitialSceneAsync(Master master)
	{
		m_master = master;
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
