/*
 * Runs a timed two-sided table match. Awake sets the static Me, which other components use to
 * reach the match. Initialize sets the mode, loads the match time from Mod and opens the Boll.
 * Each frame until the match ends, Update moves P1's Peole to the mouse and counts the clock down.
 * ShowResult ends the match at zero time, and Game_06_Boll also calls it when a side reaches
 * TargetScore. A win pays a random key count unless the mode is token-free. The dialogs and the
 * exit menu all lead to onEndGame.
 */
using UnityEngine;

public class Game_06 : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently woken Game_06 is the one that Boll, AI and Peole
    /// code reach.
    /// </summary>
    public static Game_06 Me;

    public System.Action<int> onPlayerGotKeys;
    public System.Action onEndGame;

    public Game_06_Mod Mod;
    public PlaySo Recorder;
    public _UI UI;
    [System.Serializable]
    public struct _UI
    {
        public Camera Cam;
        public Game_06_G G;
        public Game_06_Table Table;
        public GetNumberIm P0ScoreBar;
        public GetNumberIm P1ScoreBar;
        public Game_06_TimeBar TimeBar;
    }

    public AudioClip loseSound;
    public AudioClip winSound;
    public AudioSource BGMAudioSource;
    public UILabel WinDialogKeyNumLabel;
    public GameObject winDialog;
    public GameObject loseDialog;

    private bool gameFinished;
    private float remainedTime;
    public GameObject exitMenu;

    private bool isTokenFreeMode;
    public GameObject winDialogTokenFree;

    /// <summary>
    /// Game_06_Boll checks this after each goal; reaching it ends the match before the clock runs
    /// out.
    /// </summary>
    public int TargetScore = 7;
    /// <summary>
    /// The setter also pushes the value to the score bar. Writing _P0Score directly changes the
    /// score without updating the display.
    /// </summary>
    public int P0Score
    {
        get
        {
            return _P0Score;
        }

        set
        {
            _P0Score = value;
            UI.P0ScoreBar.StartN( value );
        }
    }
    public int P1Score
    {
        get
        {
            return _P1Score;
        }

        set
        {
            _P1Score = value;
            UI.P1ScoreBar.StartN( value );
        }
    }

    public int _P0Score;
    public int _P1Score;

    void Awake()
    {
        Me = this;
    }


    public void Initialize( bool tokenFreeMode )
    {
        isTokenFreeMode = tokenFreeMode;
        // The clock starts from Mod.Time, which defaults to 60 seconds.
        remainedTime = Mod.Time;

        UI.Table.UI.Boll.Open();
    }

    void Update()
    {
        if ( !gameFinished )
        {
            Game_06_Peole TP1 = UI.Table.UI.P1;
            // The mouse's world point is scaled into table units by XYScale, raised 100 units and
            // clamped to the Peole's bounds. Example: world (0.1, -0.2) becomes (115, -230), then
            // (115, -130).
            TP1.transform.localPosition = TP1.GetPeopleXY( UI.Cam.ScreenToWorldPoint( Input.mousePosition ) * UI.Table.XYScale + Vector3.up * 100);

            // The match clock counts Mod.Time down in scaled time from Initialize; at zero the scores
            // decide.
            if ( remainedTime > 0 )
            {
                // The clamp makes the value land on exactly 0, so the equality test below fires
                // once. The clock uses deltaTime, so it also stops while timeScale is 0.
                remainedTime = Mathf.Max( remainedTime - Time.deltaTime, 0 );
                // The cast applies before the division. Example: 75.4 seconds becomes 75, which
                // shows as 1 minute and 15 seconds.
                UI.TimeBar.MinuteBar.StartN( (int)remainedTime / 60 );
                UI.TimeBar.SecondBar.StartN( (int)remainedTime % 60 );
                if ( remainedTime == 0 )
                    ShowResult();
            }
        }
    }

    public void ShowResult()
    {
        // Setting this flag stops Update's mouse tracking and clock. This matters when the Boll
        // ends the match early while time still remains.
        gameFinished = true;

        // A tie also takes this branch.
        if ( P0Score <= P1Score ) // player wins
        {
            BGMAudioSource.Stop();
            NGUITools.PlaySound( winSound );

            if ( isTokenFreeMode )
                ShowWinDialogTokenFree();
            else
            {
                // The integer Random.Range excludes its upper bound, so the payout is 1 to 5 keys.
                int keyNum = Random.Range( 1, 6 );
                if ( onPlayerGotKeys != null )
                    onPlayerGotKeys( keyNum );
                ShowWinDialog( keyNum );
            }
        }
        else // player loses
        {
            BGMAudioSource.Stop();
            NGUITools.PlaySound( loseSound );

            ShowLoseDialog();
        }
    }

    private void ShowLoseDialog()
    {
        loseDialog.SetActive(true);
    }

    private void ShowWinDialog( int keyNum )
    {
        WinDialogKeyNumLabel.text = keyNum.ToString();
        winDialog.SetActive(true);
    }

    private void ShowWinDialogTokenFree()
    {
        winDialogTokenFree.SetActive( true );
    }

    public void OnWinDialogConfirmButton()
    {
        if ( onEndGame != null )
            onEndGame();
    }

    public void OnLoseDialogConfirmButton()
    {
        if ( onEndGame != null )
            onEndGame();
    }
    public void OnOutButt()
    {
        exitMenu.SetActive( true );
        // With timeScale at 0, the clock, the AI's steps and timed waits all freeze until a menu
        // button restores it.
        Time.timeScale = 0;
    }
    public void OnExitMenuExitPress()
    {
        if ( onEndGame != null )
            onEndGame();
        // The time scale is restored after onEndGame so that the next scene does not start frozen.
        Time.timeScale = 1;
    }
    public void OnExitMenuContinuePress()
    {
        exitMenu.SetActive( false );
        Time.timeScale = 1;
    }
}
