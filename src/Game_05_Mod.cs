/*
 * Bird spawn and scoring settings. NowBirdY returns a fresh random height on every read.
 */
using UnityEngine;

public class Game_05_Mod : MonoBehaviour
{
	public float MinBirdY;
	public float MaxBirdY;
	public float GameTime = 20;
	public int OneTuScore = 1;
	public int TargetScore = 150;
	public float SpTime = 1;

	public float NowBirdY{
		// Each read draws a new value, so a bird's spawn height and its target height differ.
		get { return Random.Range(MinBirdY, MaxBirdY); }
	}
}
