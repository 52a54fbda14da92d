using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Loads round settings from the online table. Each row's first cell maps to one Mod field.
/// </summary>
public class Game_01_GetGoogleTab : GetGoogleTab
{
    public Game_01_Mod Mod;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(GetGame01TableAndLoad());
    }

    IEnumerator GetGame01TableAndLoad()
    {
        yield return StartCoroutine(GetTable());

        // The cells are read with a dot before the decimals, whatever the device's locale; a
        // malformed cell throws, and then the start button is never shown.
        Mod.Speed = float.Parse(mDate[0][0], CultureInfo.InvariantCulture);

        Mod.SpTime = float.Parse(mDate[1][0], CultureInfo.InvariantCulture);

        Mod.mTime = float.Parse(mDate[2][0], CultureInfo.InvariantCulture);

        Mod.Score = Int32.Parse(mDate[3][0]);

        // The start button is revealed only after all four values have loaded.
        GetComponent<Game_01_Mn>().GoButt.gameObject.SetActive(true);
    }

}
