/*
 * Runs a three-reel slot machine. Open plays two sounds, spins every reel, and schedules Close
 * after 5 s. Close draws a symbol from Dice, sets every reel to it unless the roll is 4, then
 * stops the reels. Confirm checks for three matching reels: after 1 s it fires the prize event
 * plus JackpotEvent, otherwise it fires uJackpotEvent. BarCloseEvent follows 5 s later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class Game_08_bar : MonoBehaviour 
{
	public Game_08_bar_loop[] Loops;
	public MDiceGame_08_SpNames Dice;
	/// <summary>
	/// Counts the chest jackpots still allowed; Load_Go replaces it with MaxChest.
	/// </summary>
	public int _ChestTime = 10;
	public int ChestTime
	{
		get 
		{
			return _ChestTime;
		}set
		{
			_ChestTime = value;

			// For example, with ChestTime at 1, a chest jackpot brings it to 0 and sets the chest
			// weight (index 3) to zero, so the dice stop rolling chests.
			if(_ChestTime <= 0)
			{
				Dice.mAllInt[3] = 0;
			}
		}
	}

	public UnityEvent CoinEvent;
	public UnityEvent StarEvent;
	public UnityEvent KeyEvent;
    public UnityEvent TicketEvent;
	public UnityEvent ChestEvent;
	public UnityEvent JackpotEvent;
	public UnityEvent uJackpotEvent;
	public UnityEvent BarCloseEvent;
	[ContextMenu ("Open")]
	public void Open()
	{
		Game_08.Me.UI.So.Play (0);
		Game_08.Me.UI.So.Play (1);
		foreach(Game_08_bar_loop G in Loops)
		{
			G.Go();
		}
		// Reels spin for 5 s before the result is drawn.
		StartCoroutine (Close (5f));
	}
	public IEnumerator Close(float s)
	{
		yield return new WaitForSeconds (s);
		Game_08_Sp.SpNames v = Dice.GetT();
		print (v);
		// All three reels are set to the rolled symbol, so the dice decide the jackpot; when the
		// roll is 4, the outcome that pays nothing (the last weight of Game_08_Mod.BarRandomNumber),
		// the reels keep their random stops.
		if(v.GetHashCode() != 4)
		{
			foreach(Game_08_bar_loop G in Loops)
			{
				G.NowIm = v.GetHashCode ();
			}
		}
		foreach(Game_08_bar_loop G in Loops)
		{
			// With Open false, each reel's next step plays its stop tween instead of spinning
			// again.
			G.Open = false;
		}
		Confirm ();
	}
	void Confirm()
	{
		StartCoroutine (_Confirm ());
	}
	IEnumerator _Confirm()
	{
		// This check runs at once, before the reels have shown their final images, so it reads the
		// indices set in Close.
		if (Loops [0].NowIm == Loops [1].NowIm && Loops [0].NowIm == Loops [2].NowIm)
        {
            int n = Loops[0].NowIm;
            yield return new WaitForSeconds(1);
            // The reel index maps to a prize: 0 is coin, 1 is star, 2 is key, 3 is chest. A match
            // on any other index fires only JackpotEvent.
            if (n == 0){CoinEvent.Invoke();}
            else if (n == 1) { StarEvent.Invoke(); }
            else if (n == 2) { KeyEvent.Invoke(); }
            else if (n == 3) { ChestEvent.Invoke(); ChestTime--; }
            JackpotEvent.Invoke ();
		}
		else 
		{
			uJackpotEvent.Invoke ();
		}
		// The result stays on screen for 5 s before the bar closes.
		yield return new WaitForSeconds (5f);
		BarCloseEvent.Invoke ();
	}

    public void Test(string t)
    {
        print(t);
    }
}
