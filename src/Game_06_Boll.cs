/*
 * Handles the Boll's scoring. Open rewinds every tweener in Tws and shows the object. Any trigger
 * entry plays a hit sound. A "Did"-tagged collider that matches ScoreColls[0] or [1] starts
 * GetScore. GetScore hides the Boll, credits a side and spawns a floating number. After 0.2
 * seconds it either reopens the Boll at a spawn point or ends the match.
 */
using UnityEngine;
using System.Collections;

public class Game_06_Boll : MonoBehaviour
{
    public Game_06_FlyNumber FlyNumber;
    public UITweener[] Tws;
    public Collider2D[] ScoreColls;
    public Collider2D Coll;

    public void Open()
    {
        foreach ( UITweener tw in Tws )
        {
            tw.ResetToBeginning();
            tw.enabled = true;
        }
        gameObject.SetActive( true );
    }

    /// <summary>
    /// When b is true, P0 gains Mod.Score; otherwise P1 does.
    /// </summary>
    public IEnumerator GetScore( bool b )
    {
        gameObject.SetActive( false );
        if ( b )
            Game_06.Me.P0Score += Game_06.Me.Mod.Score;
        else
            Game_06.Me.P1Score += Game_06.Me.Mod.Score;

        // A copy of FlyNumber is spawned at the Boll's position, under the same parent.
        Game_06_FlyNumber fly = MyCalculate.SpObj( FlyNumber.gameObject, transform.parent, transform.localPosition ).GetComponent<Game_06_FlyNumber>();
        fly.Open( Game_06.Me.Mod.Score );
        // The respawn point is picked from SpPo. A goal credited to P0 uses index 2 or 3, and one
        // credited to P1 uses index 0 or 1. SpPo therefore needs at least four entries.
        transform.localPosition = Game_06.Me.UI.Table.UI.SpPo[( b ? 2 : 0 ) + Random.Range( 0, 2 )].localPosition;
        // The collider stays off after Open until onColl enables it again.
        offColl();
        yield return new WaitForSeconds( 0.2f );

        // The match ends as soon as either side reaches TargetScore. Otherwise play resumes.
        if ( Game_06.Me.P0Score < Game_06.Me.TargetScore && Game_06.Me.P1Score < Game_06.Me.TargetScore )
            Open();
        else
            Game_06.Me.ShowResult();
    }

    public void onColl()
    {
        Coll.enabled = true;
    }

    public void offColl()
    {
        Coll.enabled = false;
    }

    void OnTriggerEnter2D( Collider2D other )
    {
        Game_06.Me.Recorder.Play( "打到冰球" );
        if ( other.tag == "Did" )
        {
            Game_06.Me.Recorder.Play( "得分" );
            if ( other == ScoreColls[0] )
                Game_06.Me.StartCoroutine( GetScore( false ) );
            else if ( other == ScoreColls[1] )
                Game_06.Me.StartCoroutine( GetScore( true ) );
        }
    }
}
