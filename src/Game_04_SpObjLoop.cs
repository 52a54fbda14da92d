/*
 * Each tick of the loop spawns one random prefab from Dice in a random lane, and the loop stops
 * once n reaches AmountObj.
 */
using UnityEngine;

public class Game_04_SpObjLoop : TimeLoop
{
	public GameObject BadObj;
	public mDiceGameObject Dice;
	void Start()
	{
		Del += () =>{
		if (n >= Game_04.Me.Mod.AmountObj)
			{
				StopAllCoroutines ();
				return;
			}


			// The integer range excludes 3, so the lane index is 0, 1 or 2.
			int dx = Random.Range (0, 3);
			GameObject go = Instantiate(Dice.GetT());
			go.transform.parent = transform;
			go.GetComponent<Game_04_ObjMove>().Open(dx);
		};
		// With the defaults this is (15-1)/60 ≈ 0.233 s, so all 60 spawns fit within 14 seconds.
		Time = (float)(Game_04.Me.Mod.Time-1) / Game_04.Me.Mod.AmountObj;
	}
}
