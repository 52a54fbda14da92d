/*
 * Round settings. Speed sets the 4096/Speed tween durations, Time is the countdown in seconds, and
 * AmountObj is the number of spawns.
 */
using UnityEngine;

public class Game_04_Mod : MonoBehaviour
{
	public float Speed = 2048;
	public int Time = 15;
	public int AmountObj = 60;
	public int TargetScore = 100;
	public int GiftScore = 10;
}
