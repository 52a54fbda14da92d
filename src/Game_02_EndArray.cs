/*
 * A UI_Array subclass holding two number displays; it adds no behaviour.
 */
using UnityEngine;

public class Game_02_EndArray : UI_Array
{
    public GetNumberIm Score;

    public GetNumberIm P;

    void Start()
    {

    }
}
