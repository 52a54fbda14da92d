/*
 * Binds the generic mDice to Game_08_Sp.SpNames so the slot bar can draw symbols. Start and Update
 * have empty bodies.
 */
using UnityEngine;

public class MDiceGame_08_SpNames : mDice<Game_08_Sp.SpNames>
{

    void Start()
    {

    }

    void Update()
    {

    }
}
