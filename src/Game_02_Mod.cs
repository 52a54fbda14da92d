/*
 * Tuning defaults; the sheet loader overwrites all four, and Game_02 reads them in Awake.
 */
using UnityEngine;


public class Game_02_Mod : MonoBehaviour {

	public float Speed     = 100;

    public int MaxScore = 200;

    public int MinScore = 50;

    public int Point = 100;
}
