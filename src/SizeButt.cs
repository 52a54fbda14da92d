/*
 * Scales Obj up while the pointer is pressed and back on release, using Sizes[0] and Sizes[1] as
 * uniform scale factors.
 */
using UnityEngine;

public class SizeButt : UIEventListener
{
    public GameObject Obj;
    public float[] Sizes = new float[2] { 1.1f, 1f };

    // Use this for initialization
    void Start()
    {
        onPress += (GameObject go, bool state) =>
        {
            if (state)
            {
                Obj.transform.localScale = Vector3.one * Sizes[0];
            } else
            {
                Obj.transform.localScale = Vector3.one * Sizes[1];
            }
        };
    }
}
