using UnityEngine;

public class Game_04_G : UI_Array
{
	public GetNumberIm ScoreBar;
	// Use this for initialization
	void Start () {

	}
}
