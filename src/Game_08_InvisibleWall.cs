/*
 * Switches off the colliders of up to N objects that stay in contact with this wall, then lets
 * later objects through.
 */
using UnityEngine;

public class Game_08_InvisibleWall : MonoBehaviour 
{
    public int N;
    void OnCollisionStay(Collision other)
    {
        if (N > 0 && other.collider.enabled)
        {
            // A disabled collider fails the enabled check, so each object counts only once against
            // N.
            other.collider.enabled = false;
            N--;
        }
    }
}
