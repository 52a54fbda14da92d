/*
 * Each ToEnd call adds one ticket to score slot 2. Sp has an empty body.
 */
using UnityEngine;
public class Game_08_Ticket : MonoBehaviour 
{
    public void ToEnd()
	{
        
		Game_08.Me.AllScore[2].Score++;
		print("彩票 + 1");
	}
	public void Sp()
	{
	}
}
