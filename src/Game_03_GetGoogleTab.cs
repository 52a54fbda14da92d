/*
 * Waits for the base GetTable download, then reads Mod's time, max score and point from column 0
 * of rows 0–2. Only after that does it show the start button, so play cannot begin with unloaded
 * settings.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class Game_03_GetGoogleTab : GetGoogleTab {
	public Game_03_Mod Mod;

	void Start()
	{
		StartCoroutine (GetGame03TableAndLoad ());
	}

	IEnumerator GetGame03TableAndLoad()
	{
		yield return StartCoroutine (GetTable ());
		// Parses with the invariant culture so that a dot decimal reads the same on every device
		// locale.
		Mod.Time = float.Parse(mDate[0][0], CultureInfo.InvariantCulture);
		Mod.MaxScore = int.Parse(mDate[1][0]);
		Mod.Point = int.Parse(mDate[2][0]);
		GetComponent<Game_03_Mn>().Butt.gameObject.SetActive(true);
	}
}
