/*
 * Default round settings. Game_03_GetGoogleTab overwrites all three after its table loads.
 */
using UnityEngine;

public class Game_03_Mod : MonoBehaviour
{
    public float Time = 40;
    public int MaxScore = 300;
    public int Point = 10;
}
