/*
 * Score popup: tilted by a random -10 to 9 degrees, then shows Number.
 */
using UnityEngine;

public class Game_05_FlyNumber : GetNumberIm
{
	void Start ()
	{
		transform.Rotate(new Vector3(0,0,Random.Range (-10, 10)));
		// Number is set by Game_05_Obj right after spawning, before this Start runs, so the popup
		// shows that value.
		StartN (Number);
	}
}
