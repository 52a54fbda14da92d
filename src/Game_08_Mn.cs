/*
 * Runs the start menu. Awake publishes the static Me and has Mod push its start values through the
 * clamping StartCoins and StartChests setters, which also refresh the number displays. Start wires
 * three buttons: continue (OpenLoad true), new game (OpenLoad false) and quit. It hides continue
 * when no "play" preference is saved. Four hold buttons change a per-tick rate, and two coroutines
 * add that rate to the start values every 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class Game_08_Mn : MonoBehaviour 
{
    public static Game_08_Mn Me;
    public static int _StartCoins = 50;
    public static int _StartChests = 1;
    /// <summary>
    /// Negative results are raised to 0. The setter writes through Me, so Me must be assigned
    /// before any assignment, which Awake does before calling Load_Mn.
    /// </summary>
    public static int StartCoins { get { return _StartCoins; } set { value = Mathf.Max(0, value); _StartCoins = value; Me.NumberBarCoin.StartN(_StartCoins); } }
    /// <summary>
    /// Kept within 0 to 5. For example, assigning 7 stores 5 and shows 5.
    /// </summary>
    public static int StartChests { get { return _StartChests; } set { value = Mathf.Clamp(value, 0, 5); _StartChests = value; Me.NumberBarChest.StartN(_StartChests); } }

	public Game_08_Mod Mod;
	public UIEventListener[] Butts;public UIEventListener[] UIButts;
    /// <summary>
    /// These counters hold net steps per 0.1 s tick. A press adds one unit of rate and the release
    /// takes it back, so holding both opposite buttons gives 0.
    /// </summary>
    public static int CoinsNumberN;
    public static int ChestsNumberN;
	public GetNumberIm NumberBarCoin;
    public GetNumberIm NumberBarChest;
	void Awake()
	{
		Me = this;
		Mod.Load_Mn (this);
	}

    void Start()
	{
        print(PlayerPrefs.GetString("play"));
		Butts [0].onClick += (GO) => 
		{
            Game_08.OpenLoad = true;
            UnityEngine.SceneManagement.SceneManager.LoadScene ("Go_08");
		};
        Butts[1].onClick += (GO) =>
        {
            Game_08.OpenLoad = false;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Go_08");
        };
        Butts[2].onClick += (GO) =>
        {
            Application.Quit();
        };
		// Increase and decrease buttons are mirror images. For example, holding UIButts[0] sets
		// CoinsNumberN to 1, and releasing it returns it to 0.
		UIButts [0].onPress += (GO,state) => 
		{
			if(state){CoinsNumberN++;}else{CoinsNumberN--;}
		};UIButts [1].onPress += (GO,state) => 
		{
			if(state){CoinsNumberN--;}else{CoinsNumberN++;}
		};UIButts [2].onPress += (GO,state) => 
		{
			if(state){ChestsNumberN++;}else{ChestsNumberN--;}
		};UIButts [3].onPress += (GO,state) => 
		{
			if(state){ChestsNumberN--;}else{ChestsNumberN++;}
		};
        // With no saved "play" value, there is nothing to continue, so the continue button is
        // hidden.
        if(PlayerPrefs.GetString("play", string.Empty) == string.Empty)
        {
            Butts[0].gameObject.SetActive(false);
        }
        StartCoroutine(NumberLoop_Coin());StartCoroutine(NumberLoop_Chest());
	
	}
    System.Collections.IEnumerator NumberLoop_Coin()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // For example, holding the coin increase button for one second gives about 10 ticks,
            // so about +10 coins. The setter stops the value from going below 0.
            StartCoins += CoinsNumberN;
        }
    }
    System.Collections.IEnumerator NumberLoop_Chest()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            StartChests += ChestsNumberN;
        }
    }
}
