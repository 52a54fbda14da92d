/*
 * Waits for the inherited GetTable to fill mDate, then copies the first cell of rows 0 to 3 into
 * Mod's Speed, MaxScore, MinScore and Point. Only then does it show the start button, so a cell
 * that fails to parse leaves it hidden.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

public class Game_02_GetGoogleTab : GetGoogleTab
{
    public Game_02_Mod Mod;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(GetGame02TableAndLoad());
    }

    IEnumerator GetGame02TableAndLoad()
    {
        yield return StartCoroutine(GetTable());

        Mod.Speed = float.Parse(mDate[0][0], CultureInfo.InvariantCulture);

        Mod.MaxScore = Int32.Parse(mDate[1][0]);

        Mod.MinScore = Int32.Parse(mDate[2][0]);

        Mod.Point = Int32.Parse(mDate[3][0]);

        GetComponent<Game_02_Mn>().butt.gameObject.SetActive(true);
    }
}
