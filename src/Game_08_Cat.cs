/*
 * Runs a pop-up target on a loop. After 2 seconds it shows its collider at x = -MaxX, 0 or MaxX
 * and plays "up". It stays up for 5 seconds, hides the collider and plays "down", then restarts
 * after another 2 seconds. Close, called when a coin enters "catcoll", stops the loop, plays "oh",
 * invokes TheEvent and hides the collider. The loop stays stopped until Open is called again.
 */
using UnityEngine;
using System.Collections;

public class Game_08_Cat : ChAn
{
    public mDiceInt Dice;
    public Collider Coll;
    public float MaxX;
    public UnityEngine.Events.UnityEvent TheEvent;

    public IEnumerator OpenObj;
    void Start()
    {
        Open();
    }
    public void Open()
    {
        // The integer range excludes 2, so n is -1, 0 or 1.
        OpenObj = UPDOWN( Random.Range( -1, 2 ) );
        // The enumerator is stored so that Close can stop this exact run.
        StartCoroutine( OpenObj );
    }
    public IEnumerator UPDOWN( int n )
    {
        yield return new WaitForSeconds( 2f );
        Coll.gameObject.SetActive( true );
        Vector3 v3 = transform.localPosition;
        transform.localPosition = new Vector3( n * MaxX, v3.y, v3.z );
        Ch( "up", false );
        yield return new WaitForSeconds( 5f );
        Coll.gameObject.SetActive( false );
        Ch( "down", false );
        yield return new WaitForSeconds( 2f );
        // Each cycle starts a new coroutine through Open, which replaces OpenObj, so Close always
        // stops the current cycle.
        Open();
    }
    [ContextMenu( "Close" )]
    public void Close()
    {
        StopCoroutine( OpenObj );
        StartCoroutine( OUCH() );
    }
    public IEnumerator OUCH()
    {
        Ch( "oh", false );
        TheEvent.Invoke();
        Coll.gameObject.SetActive( false );
        yield return new WaitForSeconds( 0.5f );
        Ch( "down", false );
    }
    public void test( string Text )
    {
        print( Text );
    }
}
