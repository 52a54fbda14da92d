using UnityEngine;
using System.Collections;

public class Game_05_G : UI_Array
{
	public GetNumberIm ScoreBar;
	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Shows the final score, then enables panel 1's collider two seconds later so it cannot be
	/// pressed at once.
	/// </summary>
	IEnumerator Obj1OpenEvent()
	{
		ScoreBar.StartN(Game_05.Me.Score);
		yield return new WaitForSeconds(2);
		AllObjs[1].GetComponent<Collider2D>().enabled = true;
	}
}
