/*
 * On the first ToEnd call, reports a star, adds one to score slot 1 and grants StarPower coins.
 * Repeated calls are ignored.
 */
using UnityEngine;
public class Game_08_Star : MonoBehaviour 
{
    bool hasInform;
	public void ToEnd()
	{
		if(!hasInform)
        {
            print("星星 + 1");
            Game_08.Me.PlayerGotAStar();
            Game_08.Me.AllScore[1].Score++;
            Game_08.Me.NowCoins += Game_08.Me.StarPower;
            hasInform = true;
        }
	}
}
