/*
 * Shows a number when opened; Did destroys the spawned copy.
 */
using UnityEngine;

public class Game_06_FlyNumber : MonoBehaviour
{
    public GetNumberIm Bar;

    public void Open( int n )
    {
        Bar.StartN( n );
        gameObject.SetActive( true );
    }

    public void Did()
    {
        Destroy( gameObject );
    }
}
