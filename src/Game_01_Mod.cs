/*
 * Tuning defaults; the sheet loader overwrites all of them but TargetScore.
 */
using UnityEngine;

public class Game_01_Mod : MonoBehaviour {

	public float Speed   = 0.1f;

    public float SpTime = 0.1f;

    public float mTime = 10;

    public int Score = 1;

    public int TargetScore = 100;
}
