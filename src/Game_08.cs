/*
 * Runs a coin-drop table round. Awake sets Me, loads Mod, takes starting coins from Game_08_Mn and
 * draws the invisible-wall thresholds. Initialize either restores a saved layout or builds the
 * start layout with random chests, then drops a key after half a second. Each key dropped through
 * SpObj raises spwanKeyCount, and each PlayerGotAKey raises optainKeyCount. Collecting every
 * dropped key wins the round. Reaching zero coins on a drop arms a 15-second PlayerOutOfCoin
 * timer, which any gained coin cancels. The timer ends the round as a win if any key was taken and
 * as a loss otherwise.
 */
using UnityEngine;

public class Game_08 : MonoBehaviour
{
    public System.Action<int> onPlayerGotKeys;
    public System.Action onEndGame;

    public static Game_08 Me;
    /// <summary>
    /// Initialize reads this to decide between restoring the saved layout and starting fresh.
    /// </summary>
    public static bool OpenLoad;
    public Game_08_Mod Mod;
    public Game_08_PrizeDate PrizeDate;
    public int _CoinsRecords;
    /// <summary>
    /// This indexes InvisibleWallTime, which holds rising CoinsRecords thresholds. Each threshold
    /// crossed raises the wall's N by one.
    /// </summary>
    public int InvisibleWallLV;
    public int[] InvisibleWallTime;
    [System.Serializable]
    public struct G8UI
    {
        public Transform SpTransform;
        public Game_08_InvisibleWall InvisibleWall;
        public Game_08_Cat Cat;
        public ChAn Dog;
        public ChAn Bird;
        public GetNumberIm CoinBar;
        public Game_08_bar Bar;
        public Game_08_AllObj AllObj;
        public Game_08_So So;
        public Game_08_TopBar TopBar;
        public MDiceGame_08_SpNames StartChestDice;
        public Game_08_Array G;
        public GameObject ExitMenu;
    }
    public G8UI UI;

    private int spwanKeyCount;
    private int optainKeyCount;
    public AudioClip loseSound;
    public AudioClip winSound;
    public AudioSource BGMAudioSource;
    public UILabel WinDialogKeyNumLabel;
    public GameObject winDialog;
    public GameObject loseDialog;
    public GameObject coinSpwanButton;

    private bool gameFinished;
    private bool isDoingBigPush;
    public TweenPosition tableTweenPosition;

    private bool isTokenFreeMode;
    public GameObject winDialogTokenFree;

    /// <summary>
    /// Spawn x is drawn between -1.4 and 1.4 and z between 1.1 and 1.8, using these vectors'
    /// components.
    /// </summary>
    public Vector2 MaxObjN = new Vector2( 1.4f, 1.1f );
    public Vector2 MinObjN = new Vector2( -1.4f, 1.8f );
    public Vector2 GapObjN
    {
        get
        {
            return MaxObjN - MinObjN;
        }
    }
    public Vector2 RandomObjN
    {
        get
        {
            // The Vector3 converts to Vector2, keeping x and y; SpObj then uses y as the z
            // coordinate.
            return new Vector3( Random.Range( MaxObjN.x, MinObjN.x ), Random.Range( MaxObjN.y, MinObjN.y ) );
        }
    }
    public int NowCoins
    {
        get
        {
            return _NowCoins;
        }
        set
        {
            // The count never goes below 0. Example: setting -3 stores 0.
            _NowCoins = Mathf.Max( value, 0 );
        }
    }
    public int CoinsRecords
    {
        get
        {
            return _CoinsRecords;
        }
        set
        {
            _CoinsRecords = value;
            // At most one level is gained per assignment. The length check stops the index once
            // the last threshold is passed. Example: thresholds [3, 5, 9] and records reaching 3
            // give level 1.
            if ( InvisibleWallLV < InvisibleWallTime.Length && value >= InvisibleWallTime[InvisibleWallLV] )
            {
                InvisibleWallLV++;
                UI.InvisibleWall.N++;
            }
        }
    }
    public float SpY = 5.2f;
    public int _NowCoins = 100;
    public int StarPower = 10;

    void Awake()
    {
        Me = this;
        Mod.Load_Go( this );
        // The starting coin count comes from the static value that the menu scene sets.
        NowCoins = Game_08_Mn.StartCoins;
        UI.CoinBar.Number = NowCoins;
        // There is one threshold per chest: Mod.MaxChest plus the chests chosen in the menu. Each
        // gap is drawn from Mod.InvisibleWalln.
        InvisibleWallTime = GetInvisibleWallTime( Mod.MaxChest + Game_08_Mn.StartChests, Mod.InvisibleWalln );
    }

    public void Initialize( bool tokenFreeMode )
    {
        isTokenFreeMode = tokenFreeMode;

        if ( OpenLoad )
            UI.AllObj.SpObj();
        else
        {
            UI.AllObj.SpObj( UI.AllObj.StartText );
            // A new game also drops the chests chosen in the menu.
            StartCoroutine( SpStartChest() );
        }

        // The method is invoked by name string, so renaming SpwanKey silently stops the first key
        // from dropping.
        Invoke( "SpwanKey", 0.5f );
    }

    private void SpwanKey()
    {
        SpObj( Game_08_Sp.SpNames.Key );
    }

    public void PlayerGotAKey()
    {
        // Once the round has ended, later keys neither pay out nor change the result.
        if ( gameFinished )
            return;

        // As in the other games, free mode pays no keys.
        if ( onPlayerGotKeys != null && !isTokenFreeMode )
        {
            onPlayerGotKeys( 1 );
        }

        ++optainKeyCount;

        // The round is won when the collected count catches up with the dropped count. The pending
        // out-of-coin timer is cancelled so it cannot show a second dialog.
        if ( optainKeyCount >= spwanKeyCount )
        {
            CancelInvoke( "PlayerOutOfCoin" );
            if ( isTokenFreeMode )
                ShowWinDialogTokenFree();
            else
                ShowWinDialog( optainKeyCount );
        }
    }

    public void OnPrizeDialogContinue()
    {
        if ( onEndGame != null )
            onEndGame();
    }

    public void OnOutButt()
    {
        // Only the menu is shown here; unlike Game_06, this game does not change the time scale.
        UI.ExitMenu.SetActive( true );
    }
    public void OnExitMenuExitPress()
    {
        // The layout is saved so that the menu can continue this game.
        PlayerPrefs.SetString( "play", UI.AllObj.GetText() );
        if ( onEndGame != null )
            onEndGame();
    }
    public void OnExitMenuContinuePress()
    {
        UI.ExitMenu.SetActive( false );
    }
    private void ShowLoseDialog()
    {
        gameFinished = true;

        BGMAudioSource.Stop();
        NGUITools.PlaySound( loseSound );

        loseDialog.SetActive( true );

        // The spawn button is hidden at the end of every dialog path so that no coins are dropped
        // after the result.
        coinSpwanButton.SetActive( false );
    }

    private void ShowWinDialog( int keyNum )
    {
        gameFinished = true;

        BGMAudioSource.Stop();
        NGUITools.PlaySound( winSound );

        WinDialogKeyNumLabel.text = keyNum.ToString();
        winDialog.SetActive( true );

        coinSpwanButton.SetActive( false );
    }

    private void ShowWinDialogTokenFree()
    {
        gameFinished = true;

        BGMAudioSource.Stop();
        NGUITools.PlaySound( winSound );

        winDialogTokenFree.SetActive( true );

        coinSpwanButton.SetActive( false );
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

    public void GainACoin()
    {
        if ( !gameFinished )
        {
            // Gaining a coin cancels the pending out-of-coin timer. A later drop with no coins
            // starts a fresh 15 seconds.
            CancelInvoke( "PlayerOutOfCoin" );
            ++NowCoins;
        }
    }

    public void OnCoinDrop()
    {
        // The timer starts only when a drop leaves no coins. Coins already on the table can still
        // earn coins back before it fires.
        if ( !gameFinished && NowCoins <= 0 )
            Invoke( "PlayerOutOfCoin", 15f );
    }

    void PlayerOutOfCoin()
    {
        // Example: with one key taken, the win dialog shows 1; with none, the lose dialog shows.
        if ( optainKeyCount > 0 )
            ShowWinDialog( optainKeyCount );
        else
            ShowLoseDialog();
    }

    System.Collections.IEnumerator SpStartChest()
    {
        // StartChests chests are drawn from the dice and dropped 0.2 seconds apart in scaled time.
        Game_08_Sp.SpNames[] chests = UI.StartChestDice.RandomNotRepeatingInts( Game_08_Mn.StartChests );
        for ( int i = 0; i < Game_08_Mn.StartChests; i++ )
        {
            SpObj( chests[i] );
            yield return new WaitForSeconds( 0.2f );
        }
    }

    void Update()
    {
        if ( Input.GetKeyDown( KeyCode.Escape ) )
            UI.ExitMenu.SetActive( true );
        // C pays a key and ends the game at once: a shortcut for trying the game in the editor.
        if ( Application.isEditor && Input.GetKeyDown( KeyCode.C ) )
        {
            if ( onPlayerGotKeys != null )
            {
                onPlayerGotKeys( 1 );
            }

            if ( onEndGame != null )
            {
                onEndGame();
            }
        }
    }

    public int[] GetInvisibleWallTime( int Size, int Coins )
    {
        int[] Ints = new int[Size];
        // The first threshold falls in 1 to Coins-1, and each later one adds 0 to Coins-1.
        // Example: with Coins 5, the thresholds could be 3, 5, 9. Size must be at least 1 because
        // Ints[0] is always written.
        Ints[0] = UnityEngine.Random.Range( 1, Coins );
        for ( int i = 1; i < Ints.Length; i++ )
        {
            Ints[i] = Random.Range( 0, Coins ) + Ints[i - 1];
        }
        return Ints;
    }

    public void SpObj( int n )
    {
        // This overload lets callers pass the SpNames value as an int.
        SpObj( (Game_08_Sp.SpNames)n );
    }

    public void SpObj( Game_08_Sp.SpNames ObjName )
    {
        // Keys are counted here, so every path that drops a key raises the count that
        // PlayerGotAKey must reach.
        if ( ObjName == Game_08_Sp.SpNames.Key )
            spwanKeyCount++;

        Vector2 xz = RandomObjN;
        // Every object drops from the fixed height SpY at a random point.
        Vector3 v3 = new Vector3( xz.x, SpY, xz.y );
        UI.SpTransform.GetComponent<Game_08_Sp>().SpObj( v3, ObjName );
    }
    public void SpObj_Coins()
    {
        // Mod.BarCoin coins are dropped onto the table, and separately 30 is added to the coin
        // count and shown at once.
        for ( int i = 0; i < Mod.BarCoin; i++ )
        {
            SpObj( Game_08_Sp.SpNames.Coin );
        }
        NowCoins += 30;
        UI.CoinBar.Number = NowCoins;
    }
    public void SpObj_Chest( int Lv )
    {
        // Chest levels start at SpNames value 3. Example: Lv 0 drops value 3, and Lv 2 drops value
        // 5.
        SpObj( 3 + Lv );
    }
    /// <summary>
    /// The shown count moves one step toward NowCoins per call. Example: shown 100 with NowCoins
    /// 103 takes three calls to match.
    /// </summary>
    public void ConfirmCoins()
    {
        if ( NowCoins != UI.CoinBar.Number )
        {
            if ( NowCoins > UI.CoinBar.Number )
                UI.CoinBar.Number += 1;
            else
                UI.CoinBar.Number -= 1;
        }
    }
    [System.Serializable]
    public struct Scores
    {
        public string Name;
        public int Score;
    }
    public Scores[] AllScore;
    public void PlayerGotAStar()
    {
        // Only the first star pushes the table. The flag is never cleared, so later stars do
        // nothing.
        if ( !isDoingBigPush )
        {
            isDoingBigPush = true;

            Vector3 originalV3 = tableTweenPosition.to;
            // The tween's target moves 2 units further along z. The change takes effect the next
            // time the tween plays.
            tableTweenPosition.to = new Vector3( originalV3.x, originalV3.y, originalV3.z + 2 );
        }
    }
}
