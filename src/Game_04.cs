/*
 * Runs a three-lane runner round. Initialize hooks a press-and-drag gesture on DButton, starts the
 * countdown and starts the spawn loop. Update turns the drag into lane changes or jumps. Spawned
 * objects report back through GainScore and Slow. Reaching TargetScore wins and the countdown
 * reaching zero loses, and gameFinished lets only the first of these two end the round. Me is set
 * in Awake so spawned objects can reach this instance.
 */
using UnityEngine;
using System;
using System.Collections;

public class Game_04 : MonoBehaviour
{
	public System.Action<int> onPlayerGotKeys;
	public System.Action onEndGame;
	public static Game_04 Me;
	public Game_04_Mod Mod;
	public G4UI UI;

	public bool Jump = false;
	public bool DOpen = true;
	public int _Score = 0;
	public AudioClip So;

	public Vector3 SDV3;
	public Vector3 DV3;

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
	public struct G4UI
	{
		//Game
		public Camera Cam;
		public UIEventListener DButton;
		public UITweener DTw;
		public Countdown countdown;
		public Game_04_SpObjLoop SpLoop;
		public Game_04_Player Player;
		public GetNumberIm ScoreBar;
		public GetNumberIm TimeBar;
		public Game_04_G G;
		public float[] PlayerXs;

		/// <summary>
		/// Current lane, from -1 to 1 as clamped in Update. Setting it through NowL also moves the
		/// player.
		/// </summary>
		public int _NowL;

		public int NowL {
			get { return _NowL; }
			set { _NowL = value; Player.Move(_NowL); }
		}
	}

	public int Score {
		get { return _Score; }
		set { UI.ScoreBar.StartN( value ); _Score = value; }
    }

	/// <summary>
	/// Setting this resets both the maximum and the current countdown time. Reading it truncates,
	/// so 4.9 seconds reads as 4.
	/// </summary>
	public int gTime{
		get { return (int)UI.countdown.NowTime; }
		set 
		{ 
			UI.countdown.MaxTime = value; 
			UI.countdown.NowTime = value;
		}
	}

	private void Awake()
	{
		Me = this;

		// Static counters outlive scene loads, so they are zeroed each time this scene starts.
		Game_04_Obj.Amount = 0;
		Game_04_Obj.uAmount = 0;
	}

	public void Initialize(bool tokenFreeMode)
	{
		isTokenFreeMode = tokenFreeMode;
		UI.DButton.onPress += (GameObject go, bool state) =>
		{
			// The press records the world-space start point and arms the gesture that Update
			// reads.
			if (state)
			{
				SDV3 = UI.Cam.ScreenToWorldPoint( Input.mousePosition );
				DOpen = true;
			}
			else{
				// If the gesture is still armed on release, it was a tap with no swipe, so it
				// jumps. A sideways swipe has already cleared DOpen.
				if (DOpen)
					StartCoroutine(ToJump());
				DOpen = false;
			}
		};
		UI.countdown.Del += OnTimeUpdate;
		// Gives the track tween the same duration as each object's move tween; with the default
		// Speed of 2048 this is 4096/2048 = 2 seconds.
		UI.DTw.duration = 4096 / Me.Mod.Speed;
		gTime = Mod.Time;
		UI.TimeBar.StartN( gTime );
		UI.ScoreBar.StartN( 0 );
		UI.countdown.GoD();
		UI.SpLoop.Open();
	}

	private void Update()
	{
		if (DOpen)
		{
			DV3 = UI.Cam.ScreenToWorldPoint( Input.mousePosition ) - SDV3;
			// An upward drag of more than 50 units jumps. DOpen stays set, so this fires every
			// frame, but the Jump check in ToJump stops repeats.
			if (DV3.y > 50)
				StartCoroutine(ToJump());
			// Example: from lane 0, a drag of -250 in x moves to lane -1, and a further left swipe
			// stays at -1. Clearing DOpen limits each gesture to one lane change.
			if (DV3.x < -200)
			{
				UI.NowL = Mathf.Max(-1, UI.NowL-1);
				DOpen = false;
			}
			else if (DV3.x > 200)
			{
				UI.NowL = Mathf.Min(1, UI.NowL+1);
				DOpen = false;
			}
		}
	}

	IEnumerator ToJump()
	{
		// No jump starts while one is already running or while the game is slowed.
		if (!Jump && !SlowBool)
		{
			Jump = true;
			UI.Player.JTw.Play(true);
			NGUITools.PlaySound(So);
			// With Speed 2048 the jump lasts 300/2048 ≈ 0.15 scaled seconds. During a slow it
			// lasts longer in real time.
			yield return new WaitForSeconds(300/Mod.Speed);
			UI.Player.JTw.Play(false);
			Jump = false;
		}
	}
    
    public void GainScore()
    {
		if (!gameFinished){
			// With the defaults (GiftScore 10, TargetScore 100), the tenth scoring hit wins.
			Score += Mod.GiftScore;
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

	private void OnTimeUpdate(float time)
	{
		if (time <= 0f){
			// Stops the spawn loop once time runs out, whether or not the round was already won.
			UI.SpLoop.StopAllCoroutines();
			if (!gameFinished){
				gameFinished = true;
				BGMAudioSource.Stop();
				NGUITools.PlaySound(loseSound);
				ShowLoseDialog();
			}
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
		// A time scale of 0 pauses the countdown, the tweens and the scaled waits until a menu
		// button restores it.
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

	public bool SlowBool;
	private IEnumerator SlowObj;
	/// <summary>
	/// Only one slow runs at a time. A new hit stops the pending one, so the timer restarts from
	/// the new hit.
	/// </summary>
	public void Slow(float mTime)
	{
		if (SlowObj != null)
			StopCoroutine(SlowObj);
		SlowObj = eSlow(mTime);
		StartCoroutine(SlowObj);
	}

	public IEnumerator eSlow(float mTime)
	{
		// WaitForSeconds uses scaled time, so at 0.5 a one-second slow lasts two real seconds.
		Time.timeScale = 0.5f;
		SlowBool = true;
		yield return new WaitForSeconds(mTime);
		Time.timeScale = 1f;
		SlowBool = false;
	}
}
