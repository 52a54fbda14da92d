/*
 * Runs a memory-matching round. Initialize deals each card a value so that every value appears on
 * exactly two cards. Each card press arrives at CheckCards, and NowObj holds the first face-up
 * card between the two presses of a turn. A matched pair is destroyed after one second. A
 * mismatched pair flips back and costs one of RemainedCount. The round ends when every card is
 * open or a mismatch comes with no count left, and the dialog and exit buttons report the end
 * through onEndGame.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;

public class Game_03 : MonoBehaviour
{
	public static Game_03 Me;
	public System.Action<int> onPlayerGotKeys;
	public System.Action onEndGame;

	public Game_03_Mod Mod;

	public mDiceString Dice;
	public Countdown countdown;
	public UI_Array G;
	public string[] AllNob;
	public Game_03_Obj NowObj;
	public Game_03_Obj[] AllObj;
	public AudioClip[] Sos;

	public int Score = 0;

	public int RemainedCount = 10;
	public AudioClip loseSound;
	public AudioClip winSound;
	public AudioSource BGMAudioSource;
	public UILabel remainedCountLabel;
	public UILabel WinDialogKeyNumLabel;
	public GameObject winDialog;
	public GameObject loseDialog;
	public GameObject exitMenu;

	private bool isTokenFreeMode = false;
	public GameObject winDialogTokenFree;

	private void Awake()
	{
		Me = this;
	}

	public void Initialize(bool tokenFreeMode)
	{
		isTokenFreeMode = tokenFreeMode;
		GetNewAllNob ();

		UpdateRemainedCount ();
	}

	void GetNewAllNob()
	{
		// Picks AllObj.Length/2 distinct values and writes each one twice before shuffling. For
		// example, 8 cards give 4 values, and tNob starts as v0,v0,v1,v1,v2,v2,v3,v3.
		string[] printNob = Dice.RandomNotRepeatingInts (AllObj.Length / 2);
		string[] tNob = new string[printNob.Length * 2];
		for (int i = 0; i < tNob.Length; i++){
			tNob [i] = printNob [i / 2];
		}
		AllNob = Dice.Shuffle (tNob);
		
		for (int k = 0; k < AllObj.Length; k++) {
			AllObj [k].A = AllNob [k];
		}
	}
	
	public void CheckCards (Game_03_Obj objA)
	{
		// This is the first card of a turn, so it is flipped open and remembered until the second
		// press.
		if (NowObj == null) {
			NGUITools.PlaySound (Sos [3]);
			objA.OK = true;
			NowObj = objA;
		}
		else{
			CheckCards (NowObj, objA);
		}
	}

	public void CheckCards (Game_03_Obj objA, Game_03_Obj objB)
	{
		// A second press on the same card skips both branches, and NowObj is still cleared below.
		if (objA != objB) {
			objB.OK = true;
			if (objA.A == objB.A){
				NGUITools.PlaySound (Sos [0]);
				// Runs after objB.OK is set, so the final pair counts as open. Matched cards keep
				// OK true, so they keep passing the check after they are destroyed.
				CheckAllOpen ();
				StartCoroutine (_CheckCards (objA, objB));				
			}
			else{
				// The penalty fires after one second, at the same moment CloseCards flips both
				// cards back.
				Invoke ("OnCardMismatch", 1f);
				StartCoroutine (CloseCards (1,objA, objB));
			}
		}
		// Cleared in every case, so the next press starts a new turn even while the one-second
		// close is still pending.
		NowObj = null;
	}

	IEnumerator _CheckCards (Game_03_Obj objA, Game_03_Obj objB)
	{
		yield return new WaitForSeconds (1);
		Destroy (objA.gameObject);
		Destroy (objB.gameObject);
	}

	public IEnumerator CloseCards (float s, Game_03_Obj objA, Game_03_Obj objB)
	{
		yield return new WaitForSeconds (s);
		objA.OK = false;
		objB.OK = false;
	}

	public void CheckAllOpen ()
	{
		foreach (Game_03_Obj item in AllObj) {
			if (!item.OK){
				return;
			}
		}
		Invoke ("PlayerWin", 1);
	}

	private void OnCardMismatch ()
	{
		// The count only reaches the lose branch once it is already 0. Starting from 10, ten
		// mismatches count down to 0 and the eleventh shows the lose dialog.
		if (RemainedCount > 0){
			RemainedCount--;
			NGUITools.PlaySound (Sos [4]);
			UpdateRemainedCount ();
		}else{
			BGMAudioSource.Stop();
			NGUITools.PlaySound(loseSound);
			ShowLoseDialog();
		}
	}

	private void UpdateRemainedCount()
	{
		remainedCountLabel.text = RemainedCount.ToString();
	}
	
	private void PlayerWin ()
	{
		BGMAudioSource.Stop();
		NGUITools.PlaySound(winSound);
		if (isTokenFreeMode){
			ShowWinDialogTokenFree();
		}else{
			// The integer Range excludes its maximum, so a win grants 1 to 5 keys.
			int keyNum = UnityEngine.Random.Range(1, 6);
			if (onPlayerGotKeys != null)
				onPlayerGotKeys(keyNum);
			ShowWinDialog(keyNum);
		}
	}

	private void ShowLoseDialog()
	{
		loseDialog.SetActive(true);
	}

	private void ShowWinDialog(int keyNum)
	{
		WinDialogKeyNumLabel.text = keyNum.ToString();
		winDialog.SetActive(true);
	}

	private void ShowWinDialogTokenFree()
	{
		winDialogTokenFree.SetActive(true);
	}

	public void OnWinDialogConfirmButton(){
		if (onEndGame != null)
			onEndGame();
	}

	public void OnLoseDialogConfirmButton(){
		if (onEndGame != null)
			onEndGame();
	}

	public void OnOutButt()
	{
		exitMenu.SetActive(true);
		// A time scale of 0 also freezes the scaled WaitForSeconds and Invoke delays above until
		// the menu is closed.
		Time.timeScale = 0f;
	}

	public void OnExitMenuExitPress(){
		if (onEndGame != null)
			onEndGame();

		// Restored because OnOutButt left the time scale at 0 before this exit was pressed.
		Time.timeScale = 1f;
	}

	public void OnExitMenuContinuePress(){
		exitMenu.SetActive(false);
		Time.timeScale = 1f;
	}
}
