/*
 * Steers this object against the Boll each frame. While the Boll is active and above y 0, it
 * alternates between closing in on a point 100 units above the Boll and backing straight away from
 * it, with the ToOut flag choosing the phase. Otherwise it follows the Boll's x along the
 * People.Up line. Move and UMove step along the direction that MyCalculate gives for the angle to
 * the target. Each step is clamped by People's bounds.
 */
using UnityEngine;

public class Game_06_AI : MonoBehaviour
{
    public Game_06_Peole People;
    public GameObject Boll;
    /// <summary>
    /// This flag chooses the phase. When true the AI is retreating after closing in, and when false
    /// it is approaching.
    /// </summary>
    private bool ToOut;

    public float Speed
    {
        get
        {
            // The speed is read from Mod on every access, so a change to Mod applies at once.
            return Game_06.Me.Mod.Speed;
        }
    }
    public bool ToAtk
    {
        get
        {
            return Boll.transform.localPosition.y > 0;
        }
    }
    public bool Noo
    {
        get
        {
            return Boll.transform.localPosition.y > transform.localPosition.y;
        }
    }
    public bool BollR
    {
        get
        {
            return Boll.transform.localPosition.x > 0;
        }
    }
    public bool ToR
    {
        get
        {
            return Boll.transform.localPosition.x > transform.localPosition.x;
        }
    }
    public float BollMi
    {
        get
        {
            return Vector3.Distance( transform.localPosition, Boll.transform.localPosition );
        }
    }
    public bool BollOpen
    {
        get
        {
            return Boll.activeSelf;
        }
    }

    void Update()
    {
        OpenAI();
    }

    public void OpenAI()
    {
        // The attack pattern runs only when the Boll is both active and above y 0.
        if ( BollOpen && ToAtk )
        {
            if ( !ToOut )
            {
                Move( Boll.transform.localPosition + Vector3.up * 100 );
                // The phase switches to retreat below 200 units and back to approach above 330.
                // The gap between the two keeps the AI from flipping phase every frame.
                if ( BollMi < 200 )
                    ToOut = true;
            }
            else
            {
                UMove( Boll.transform.localPosition );
                if ( BollMi > 330 )
                    ToOut = false;
            }
        }
        else
            Move( new Vector2( Boll.transform.localPosition.x, People.Up ) );
    }

    public void Move( Vector2 To )
    {
        float angle = MyCalculate.GetR( transform.localPosition, To );
        // Each step is per frame, not per second, and is scaled by timeScale, so a paused game
        // freezes the AI.
        transform.localPosition = People.GetPeopleXY( transform.localPosition + (Vector3)MyCalculate.GetS( angle ) * Speed * Time.timeScale );
    }

    public void UMove( Vector2 To )
    {
        float angle = MyCalculate.GetR( transform.localPosition, To );
        // This is the same step as Move but subtracted, so the AI moves directly away from the
        // target.
        transform.localPosition = People.GetPeopleXY( transform.localPosition - (Vector3)MyCalculate.GetS( angle ) * Speed * Time.timeScale );
    }
}
