/*
 * Clamps a paddle to its rectangle and tracks its per-frame world movement as NowSpeed. When a
 * tagged "obj" enters its trigger, it sets that body's velocity directly to Power along the line
 * from the collider's center, plus 60 times NowSpeed.
 */
using UnityEngine;

public class Game_06_Peole : MonoBehaviour
{
    public const float Power = 2000f;
    public Vector2 NowSpeed;
    private Vector2 mP;
    public Collider2D Coll;
    public float Up = 870f;
    public float Don = -660f;
    public float Left = -350f;
    public float Right = 350f;

    void Update()
    {
        // This is the displacement since the previous frame, not a per-second rate.
        NowSpeed = (Vector2)transform.position - mP;
        mP = transform.position;
    }

    public Vector2 GetPeopleXY( Vector2 V3 )
    {
        // Bounds are local units. Example: (500, -700) clamps to (350, -660).
        float x = Mathf.Clamp( V3.x, Left, Right );
        float y = Mathf.Clamp( V3.y, Don, Up );
        return new Vector2( x, y );
    }

    void OnTriggerEnter2D( Collider2D other )
    {
        if ( other.tag != "obj" )
            return;

        Vector2 dir = other.transform.localPosition - ( transform.localPosition + (Vector3)Coll.offset );
        // The arguments are passed to Atan2 in (x, y) order, so sin(angle) and cos(angle) give
        // back the direction's x and y. Example: dir (1, 1) gives π/4, which becomes (0.707,
        // 0.707) × 2000.
        float angle = Mathf.Atan2( dir.x, dir.y );
        other.GetComponent<Rigidbody2D>().velocity = new Vector2( Mathf.Sin( angle ), Mathf.Cos( angle ) ) * Power + NowSpeed * 60;
    }
}
