/*
 * Runs a claw game on a countdown. Held buttons or arrow keys move the claw through Game_02_Clip,
 * b0's press and release start its mKeyDon and mKeyUp, and each grabbed doll adds its Score
 * through GetADoll. Reaching 5 points wins with a key reward or the token-free dialog, and running
 * past GameTimeSetting seconds loses. Initialize must be called before the countdown runs, and
 * gameHasEnd makes the first result final.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Game_02 : MonoBehaviour {

    public static Game_02 Me;

    public Action<int> onPlayerGotKeys;

    public Action onEndGame;

    public Game_02_Mod Mod;

    public Game_02_Clip Clip;

    public GameObject ButtG;

    public GameObject Butt;

    public GameObject Boxs;

    public GameObject[] AllBox;

    int _Score = 0;

    public int Score
    {
        get { return _Score; }
        set
        {
            _Score = value;
        }
    }

    public Game_02_EndArray End;

    public float GameTimeSetting = 60;

    public int MaxScore = 200;

    public int MinScore = 50;

    public AudioClip[] Sos;

    //sound effects
    public AudioClip loseSound,winSound;
    public AudioSource BGMAudioSource;

    void Awake()
    {
        Me = this;

        // Every box shares this one ten-element array, each entry 100 / Mod.Speed. With the
        // default Speed of 100, that is 1, and the tween at d/p/_p lasts ten times that.
        float[] mf = new float[10];

        float mm = mf.Length / (Mod.Speed / 10);

        for (int i = 0; i < mf.Length; i++)
        {
            mf[i] = mm;
        }

        for (int i = 0; i < AllBox.Length; i++)
        {
            AllBox[i].GetComponent<Game_02_Criterium>().AllT = mf;
        }

        transform.Find("d/p/_p").gameObject.GetComponent<UITweener>().duration = mm * mf.Length;

        MaxScore = Mod.MaxScore;
        MinScore = Mod.MinScore;
    }

    void Start()
    {
        Butt.transform.Find("b0").GetComponent<UIEventListener>().onPress += delegate (GameObject go, bool state)
        {
            if (state == true)
            {
                NGUITools.PlaySound(Sos[0]);
                StartCoroutine(Clip.mKeyDon());
            }
            else
            {
                NGUITools.PlaySound(Sos[1]);
                StartCoroutine(Clip.mKeyUp());
            }
        };

        Butt.transform.Find("b1").GetComponent<UIEventListener>().onPress += B1;
        Butt.transform.Find("b2").GetComponent<UIEventListener>().onPress += B2;
    }

    float StartMove = 0;

    /// <summary>
    /// B1 and B2 share StartMove, so releasing either one sets it to 0, even while the other is
    /// still held.
    /// </summary>
    void B1(GameObject go, bool b)
    {
        StartMove = b ? -1 : 0;
    }

    void B2(GameObject go, bool b)
    {
        StartMove = b ? 1 : 0;
    }

    bool isCountingDown;
    bool gameHasEnd;

    //check if token is free mode
    bool isTokenFreeMode;
    public GameObject winDialogTokenFree;

    /// <summary>
    /// Initialize game. 
    /// Execute the logic that needs to be executed after game starts.
    /// </summary>
    /// <param name='tokenFreeMode'>
    /// Is token free mode. Won't substract key (can't win a key) if in token free mode.
    /// </param>
    public void Initialize(bool tokenFreeMode)
    {
        isTokenFreeMode = tokenFreeMode;
        isCountingDown = true;
    }

    void Update()
    {
        // Applied every frame; KeyMove ignores 0, so the claw moves only while a direction is
        // held.
        Clip.KeyMove(StartMove);

        if (isCountingDown && !gameHasEnd)
        {
            // The remaining time is shown as mm:ss, so 75.4 s left reads 01:15. timePassed grows
            // by scaled deltaTime, so the clock stops while paused.
            double remainedTime = (GameTimeSetting - timePassed);
            if (remainedTime < 0)
            {
                remainedTime = 0;
                gameHasEnd = true;
				BGMAudioSource.Stop();
				NGUITools.PlaySound(loseSound);
                ShowLoseDialog();
            }

            TimeSpan time = TimeSpan.FromSeconds(remainedTime);
            timePassed = timePassed + Time.deltaTime;
            TimeLabel.text = time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
        }
    }

    public UILabel TimeLabel;
    public UILabel WinDialogKeyNumLabel;

    float timePassed;


    public void GetADoll(GameObject Doll)
    {
        NGUITools.PlaySound(Sos[2]);
        StartCoroutine(_GetADoll(Doll));
    }

    IEnumerator _GetADoll(GameObject Doll)
    {
        // Points count at once, but the win check runs a second later, after the doll is
        // destroyed. Since each doll's Start sets its Score to 1, the threshold of 5 means five
        // dolls unless scores change.
        Score += Doll.GetComponent<Game_02_obj>().Score;

        yield return new WaitForSeconds(1);

        Destroy(Doll);

        // gameHasEnd blocks a win after the time-out loss and a second win from overlapping
        // coroutines.
        if (Score >= 5 && !gameHasEnd)
        {
            gameHasEnd = true;
			BGMAudioSource.Stop();
			NGUITools.PlaySound(winSound);

            if (isTokenFreeMode)
            {
                ShowWinDialogTokenFree();
            }
            else
            {
                //randomize how much keys player earned
                int earnedKeys = UnityEngine.Random.Range(1, 6);
                
                if(onPlayerGotKeys != null) onPlayerGotKeys(earnedKeys);

                ShowWinDialog(earnedKeys);
            }
			
        }
    }


    public GameObject exitMenu;

    public void CheckIsEnd()
    {
    }

    public GameObject winDialog;

    public GameObject loseDialog;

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
        if (onEndGame != null) onEndGame();
    }

    public void OnLoseDialogConfirmButton()
    {
        if (onEndGame != null) onEndGame();
    }

    public void OnOutButt()
    {
        exitMenu.SetActive(true);
        // timeScale 0 halts the countdown and makes KeyMove's step 0; exit and continue restore 1.
        Time.timeScale = 0;
    }

    public void OnExitMenuExitPress()
    {
        if (onEndGame != null) onEndGame();
        Time.timeScale = 1;
    }

	public void OnExitMenuContinuePress(){
		exitMenu.SetActive(false);
		Time.timeScale = 1;
	}
}
