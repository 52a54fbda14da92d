/*
 * Pauses the game when ObjDels[1] reports true, and resumes and hides everything when AllObjs[0]
 * is clicked.
 */
using UnityEngine;

public class Game_08_Array : UI_Array
{
    void Start()
    {
        ObjDels[1] += ( b ) =>
        {
            if ( b )
                Time.timeScale = 0;
        };
        AllObjs[0].GetComponent<UIEventListener>().onClick += ( go ) =>
        {
            Time.timeScale = 1;
            OnOffAll( false );
        };
    }
}
