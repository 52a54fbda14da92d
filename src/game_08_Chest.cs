/*
 * Adds one to the chest score for its level, in slot 3 + Lv. For example, Lv 2 counts in slot 5.
 */
using UnityEngine;

public class game_08_Chest : MonoBehaviour 
{
	public int Lv;
	public void ToEnd()
	{
		Game_08.Me.AllScore [3 + Lv].Score++;
		print("寶箱Lv"+Lv+"+ 1");
	}
}
