/*
 * Shows every nonzero prize score from slot 3 upward, packing them into consecutive prize bars.
 */
using UnityEngine;

public class Game_08_PrizeArray : MonoBehaviour 
{

	public Game_08_PrizeBar[] AllPrizeBar;
	void Start () 
	{
		Open ();
	}
	public void Open()
	{
		int n = 0;
		// Slots from 3 upward are chest levels (game_08_Chest counts into 3 + Lv). For example, if
		// slot 3 is 0 and slot 4 is 2, bar 0 shows prize 4 with the number 2.
		for (int i = 3; i < Game_08.Me.AllScore.Length; i++)
		{
			if(Game_08.Me.AllScore[i].Score != 0)
			{
				AllPrizeBar[n].Open(Game_08.Me.PrizeDate.AllPrizeDate[i],Game_08.Me.AllScore[i].Score);
				n++;
			}
		}
	}
}
