/*
 * Each frame casts a 2D ray from f's position along direction and sets Open when the first
 * collider hit carries ToTag.
 */
using UnityEngine;

public class RayDetect : MonoBehaviour
{
    public string ToTag;
    public Vector2 direction = Vector2.left;
    public GameObject f;
    public bool Open;
    public float Leng;
    private RaycastHit2D Hit;

    private void Update()
    {
        Hit = Physics2D.Raycast(f.transform.position, direction);
        if (Hit.collider != null && Hit.collider.tag == ToTag)
        {
            Open = true;
            // Leng keeps its last value when nothing matches; the distance is divided by this
            // object's world x scale, so a 4 unit hit at scale 2 gives 2.
            Leng = Hit.distance / transform.lossyScale.x;
        } else
        {
            Open = false;
        }
    }
}
