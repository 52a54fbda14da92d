/*
 * Builds on TimeLoop so that each tick sets this object's scale to Sizes[0] for 0.2 seconds before
 * restoring Sizes[1].
 */
using UnityEngine;
using System.Collections;

public class SizeLoop : TimeLoop
{
    public Vector3[] Sizes = new Vector3[2] { new Vector3(1.1f, 1.1f, 1.1f), new Vector3(1f, 1f, 1f) };
    // Use this for initialization
    void Start()
    {
        // The handler is attached before the loop starts, so the first tick after Delay already
        // pulses.
        Del += () =>
        {
            StartCoroutine(SizeCh());
        };
        StartCoroutine(StartDel());
    }

    IEnumerator SizeCh()
    {
        transform.localScale = Sizes[0];
        yield return new WaitForSeconds(0.2f);
        transform.localScale = Sizes[1];
    }
}
