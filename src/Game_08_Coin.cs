/*
 * Each coin handles its own events. ToEnd adds to AllScore[0] and gives the player a coin back. A
 * landing plays one random sound from indices 5 to 10 once PlaySo is cleared. Hitting "catcoll"
 * knocks the cat down and launches the coin. CoinDom raises CoinsRecords, which drives the
 * invisible-wall levels.
 */
using UnityEngine;

public class Game_08_Coin : MonoBehaviour
{
    public bool PlaySo = true;
    public void ToEnd()
    {
        print( "Coin + 1" );
        Game_08.Me.AllScore[0].Score += 1;
        Game_08.Me.GainACoin();
    }
    void OnCollisionEnter( Collision other )
    {
        // The sound plays only while PlaySo is false, and is then re-armed to true, so it plays
        // once per clear.
        if ( !PlaySo )
        {
            Game_08.Me.UI.So.Play( Random.Range( 5, 11 ) );
            PlaySo = true;
        }
    }
    void OnTriggerEnter( Collider other )
    {
        if ( other.name == "catcoll" )
        {
            Game_08.Me.UI.Cat.Close();
            // The coin is given a fixed upward and forward velocity plus extra spin.
            GetComponent<Rigidbody>().velocity = new Vector3( 0, 7, 1 );
            GetComponent<Rigidbody>().angularVelocity += new Vector3( 100, 0, 0 );
        }
    }
    public void CoinDom()
    {
        Game_08.Me.CoinsRecords += 1;
    }
}
