/*
 * Spells a number out as a row of sprite children under InOf, optionally led by an ImName sprite.
 * It then enables the UIGrid to lay them out, toggles the tweens and destroys its own object once
 * the first tween's duration passes. Start runs this for Nob.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class SpNumber : MonoBehaviour
{
    public GameObject Number;
    public string ImName;
    public string PointName;
    public GameObject InOf;
    public UITweener[] Tws;
    public float Nob;
    public string NumberNames=string.Empty;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartNumber(Nob));
    }

    public IEnumerator StartNumber(float n)
    {
        if (!string.IsNullOrEmpty(ImName))
        {
            SpText(ImName);
        }
        // Invariant culture keeps '.' as the separator, so 12.5 makes sprites NumberNames+"1",
        // NumberNames+"2", PointName, NumberNames+"5".
        string _n = n.ToString(CultureInfo.InvariantCulture);
        for (int i = 0; i < _n.Length; i++)
        {
            if (_n[i] == '.')
            {
                SpText(PointName);
            }
            else
            {
                SpText(NumberNames+_n[i]);
            }
        }
        // The grid is enabled after all children exist, so it arranges the full row.
        InOf.GetComponent<UIGrid>().enabled = true;
        foreach (var i in Tws)
        {
            i.Toggle();
        }
        // The wait uses Tws[0], so at least one tween must be assigned.
        yield return new WaitForSeconds(Tws[0].duration);
        Destroy(gameObject);
    }

    public void SpText(string Im)
    {
        GameObject B = Instantiate(Number);
        // Resetting local scale and position after parenting keeps each sprite at unit size in
        // InOf's space.
        B.transform.parent = InOf.transform;
        B.transform.localScale = Vector3.one;
        B.transform.localPosition = Vector2.zero;
        B.GetComponent<UISprite>().spriteName = Im;
    }
}
