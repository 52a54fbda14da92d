/*
 * Drives Game_05's countdown from the TimeLoop base class.
 */
using UnityEngine;

public class Game_05_TimeLoop : TimeLoop
{
    void Start()
    {
        StartCoroutine( StartDel() );
    }

    public void Event()
    {
        // Once n reaches GameTime, the coroutines stop, so this is the last report to the game.
        if ( n >= Game_05.Me.Mod.GameTime )
            StopAllCoroutines();

        // Example: with GameTime 60 and n at 45, the game receives 15.
        Game_05.Me.OnTimeUpdate( (int)Game_05.Me.Mod.GameTime - n );
    }
}
