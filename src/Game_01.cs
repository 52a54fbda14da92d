/*
 * Runs a timed catching game: while the mouse button is held, the player follows the pointer's x,
 * and a coroutine drops a star every Mod.SpTime seconds. Each catch goes through EarnScore and
 * adds Mod.Score until TargetScore is reached, which wins. If Mod.mTime seconds pass first, Did
 * loses. Initialize must run before the countdown and the spawning start, and gameFinished makes
 * whichever result comes first final.
 */
using System;
using System.Collections;
using UnityEngine;
using Spine.Unity;

public class Game_01 : MonoBehaviour
{
    public Action<int> onPlayerGotKeys;

    public Action onEndGame;

    /// <summary>
    /// Set in Awake; stars reach the game's Mod and EarnScore through it.
    /// </summary>
    public static Game_01 Me;

    public Game_01_Mod Mod;

    public Game_01_G G;

    public GetNumberIm[] AllNumber;

    public Game_01_Player Player;

    public GameObject Star;

    public bool Open = true;

    public float StartTime;

    /// <summary>
    /// Seconds since Initialize in scaled game time, so it stands still while Time.timeScale is 0.
    /// </summary>
    public float mTime
    {
        get
        {
            return Time.time - StartTime;
        }
    }

    public ScoreBar score;

	//sound effects
	public AudioClip EndSo,loseSound,winSound;
	public AudioSource BGMAudioSource;
	private bool gameStarted,gameFinished;

    public UILabel WinDialogKeyNumLabel;

    public GameObject winDialog;

    public GameObject loseDialog;
    
    public Camera gameCamera;

    public GameObject exitMenu;

    //check if token is free mode
    bool isTokenFreeMode;
    public GameObject winDialogTokenFree;

    private void Awake()
    {
        Me = this;
    }

    public void Initialize(bool tokenFreeMode)
    {
        this.isTokenFreeMode = tokenFreeMode;

        // Handler on G.ObjDels[1]: it switches the AudioSource to a non-looping EndSo and toggles
        // the source off and on. It then shows score.Now in AllNumber[0] and turns off the
        // player's collider, so no more stars are caught.
        G.ObjDels[1] += delegate(bool a)
        {
            this.GetComponent<AudioSource>().clip = EndSo;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().enabled = false;
            GetComponent<AudioSource>().enabled = true;
            AllNumber[0].StartN(score.Now);
            Player.GetComponent<Collider2D>().enabled = false;
        };

        SpStarIE = SpStar();
        StartCoroutine(SpStarIE);

        StartTime = Time.time;

		//sound effect
		gameStarted = true;
    }
		
    private void Update()
    {
        if (Open == false)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 mousePoint = gameCamera.ScreenToWorldPoint(Input.mousePosition);

            Player.Move(mousePoint.x);
        }

	// gameStarted is set only by Initialize, so the timer is idle before that call.
	if(gameStarted){	
	        if (mTime >= Mod.mTime)
	        {
	            Did();
	        }
	        else
	        {
	            // Remaining seconds are truncated: with Mod.mTime 10 and 6.3 s elapsed, 3.7 shows
	            // as 3. The second display joins in only for the last four seconds.
	            AllNumber[2].StartN((int)(Mod.mTime - mTime));

	            if (Mod.mTime - mTime <= 4)
	            {
	                AllNumber[3].StartN((int)(Mod.mTime - mTime));
	            }
	        }
	}
    }

    IEnumerator SpStarIE;

    IEnumerator SpStar()
    {
        while (true)
        {
            yield return new WaitForSeconds(Mod.SpTime);

            // The integer Range gives a whole x from -500 to 499; every star starts at local y
            // 1124.
            float StarX =  UnityEngine.Random.Range(-500, 500);

            GameObject mStar = Instantiate(Star);

            mStar.transform.parent = this.transform;

            mStar.transform.localScale = Vector3.one;

            mStar.transform.localPosition = new Vector3(StarX, 1124, 0);
        }
    }

    void Did()
    {
		// Update keeps calling Did once time is up, even after a win, so this guard lets the loss
		// happen once and never after a win.
		if(gameFinished)
			return;

		gameFinished = true;
		BGMAudioSource.Stop();
		NGUITools.PlaySound(loseSound);
        ShowLoseDialog();
    }

    public void EarnScore()
    {
		if(gameFinished)
			return;
		
        // Points are added only while below TargetScore, so the catch after reaching it wins: with
        // 100 and Mod.Score 1, the 101st star triggers the win.
        if (score.Now < Mod.TargetScore)
        {
            score.Now += Mod.Score;
        }
        else
        {
		    gameFinished = true;
			//sound effect
			BGMAudioSource.Stop();
            NGUITools.PlaySound(winSound);

            //randomize how much keys player earned
            if(isTokenFreeMode)
            {
                ShowWinDialogTokenFree();
            }
            else
            {
                // Range excludes 6, so the reward is 1 to 5 keys.
                int earnedKeys = UnityEngine.Random.Range(1, 6);

                if(onPlayerGotKeys != null) onPlayerGotKeys(earnedKeys);

                ShowWinDialog(earnedKeys);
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

    public void OnWinDialogConfirmButton()
    {
        if(onEndGame != null) onEndGame();
    }

    public void OnLoseDialogConfirmButton()
    {
        if(onEndGame != null) onEndGame();
    }

    public void OnOutButt()
    {
        exitMenu.SetActive(true);
        // A timeScale of 0 also halts mTime and the WaitForSeconds in SpStar; exit and continue
        // set it back to 1.
        Time.timeScale = 0;
    }

    public void OnExitMenuExitPress()
    {
        if(onEndGame != null) onEndGame();
        Time.timeScale = 1;
    }

    public void OnExitMenuContinuePress(){
        exitMenu.SetActive(false);
        Time.timeScale = 1;
    }
}
