/*
 * Runs a bird-tapping round. Initialize starts an endless loop that spawns a random bird every
 * SpTime seconds on a random side. Each tapped bird calls GetBird for OneTuScore points, and
 * reaching TargetScore wins. OnTimeUpdate shows the remaining time and loses at zero. gameFinished
 * lets only the first result end the round.
 */
using UnityEngine;
using System;
using System.Collections;

public class Game_05 : MonoBehaviour {
	public System.Action<int> onPlayerGotKeys;
	public System.Action onEndGame;
	public static Game_05 Me;
	public Game_05_Mod Mod;
	public Game_05_So So;
	public mDiceGameObject BirdDice;
	public int _Score = 0;
	public G05_UI UI;

	public AudioClip loseSound;
	public AudioClip winSound;
	public AudioSource BGMAudioSource;
	private bool gameFinished = false;
	public UILabel WinDialogKeyNumLabel;
	public GameObject winDialog;
	public GameObject loseDialog;
	public GameObject exitMenu;

	private bool isTokenFreeMode = false;
	public GameObject winDialogTokenFree;

	[Serializable]
	public struct G05_UI{
		public Game_05_G G;
		public GetNumberIm TimeBar;
		public GetNumberIm ScoreBar;
	}

	public int Score {
		get { return _Score; }
		set { UI.ScoreBar.StartN( value ); _Score = value; }
	}

	void Awake ()
	{
		Me = this;
	}

	public IEnumerator SpBirds(){
		// Has no exit of its own and keeps spawning after the round ends.
		for(;;){
			SpBird ();
			yield return new WaitForSeconds(Mod.SpTime);
		}
	}

	public void Initialize(bool tokenFreeMode)
	{
		isTokenFreeMode = tokenFreeMode;
		StartCoroutine (SpBirds ());
	}

	public void SpBird()
	{
		// a is -1 or 1. It picks the side (x = ±1300) and mirrors the bird with its x scale.
		int a = UnityEngine.Random.Range(0, 2) * 2 - 1;
		GameObject go = MyCalculate.SpObj(BirdDice.GetT(), transform, new Vector3(1300*a, Mod.NowBirdY, 0));
		go.transform.localScale = new Vector3(a,1,1);
	}

	public void GetBird()
	{
		if (!gameFinished){
			// With the defaults (1 point, target 150), it takes 150 birds to win.
			Score += Mod.OneTuScore;
			if (Score >= Mod.TargetScore)
			{
				gameFinished = true;
				BGMAudioSource.Stop();
				NGUITools.PlaySound(winSound);
				if (isTokenFreeMode){
					ShowWinDialogTokenFree();
				}else{
					int keyNum = UnityEngine.Random.Range(1, 6);
					if (onPlayerGotKeys != null)
						onPlayerGotKeys(keyNum);
					ShowWinDialog(keyNum);
				}
			}
		}
	}
	
	public void OnTimeUpdate (float time)
	{
		// The time display is truncated to whole seconds.
		UI.TimeBar.StartN((int)time);
		if (time <= 0f && !gameFinished){
			gameFinished = true;
			BGMAudioSource.Stop();
			NGUITools.PlaySound(loseSound);
			ShowLoseDialog();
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
		// A time scale of 0 also freezes the scaled SpTime wait, so spawning pauses too.
		Time.timeScale = 0f;
	}
	
	public void OnExitMenuExitPress(){
		if (onEndGame != null)
			onEndGame();
		
		Time.timeScale = 1f;
	}
	
	public void OnExitMenuContinuePress(){
		exitMenu.SetActive(false);
		Time.timeScale = 1f;
	}
}
