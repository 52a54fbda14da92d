/*
 * Holds a score bar on a UI_Array; Start does nothing.
 */
using UnityEngine;

public class Game_06_G : UI_Array
{
    public GetNumberIm Score;

    void Start()
    {
    }
}
