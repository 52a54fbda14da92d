/*
 * An empty UI_Array subclass; Game_01 hooks a handler onto its ObjDels.
 */
using UnityEngine;

public class Game_01_G : UI_Array {

    void Start()
    {

    }
}
