/*
 * Keeps in Open the latest trigger collider with tag ToTag that stays inside. It clears Open when
 * any such collider leaves.
 */
using UnityEngine;

public class ColliderDetect : MonoBehaviour
{
    public string ToTag ;
    public Collider2D Open;
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == ToTag)
        {
            Open = other;
        }
        
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == ToTag)
        {
            Open = null;
        }
        
    }
}
