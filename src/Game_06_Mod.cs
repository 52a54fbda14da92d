/*
 * Holds the match tuning: points per goal, match length in seconds and AI step size.
 */
using UnityEngine;

public class Game_06_Mod : MonoBehaviour
{
    public int Score = 1;
    public float Time = 60f;
    public float Speed = 3f;
}
