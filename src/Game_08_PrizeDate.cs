/*
 * Keeps a table of prizes, each with a name, a sprite name and an object. GetPrizeNumber searches
 * it by name.
 */
using UnityEngine;
using System;

public class Game_08_PrizeDate : MonoBehaviour 
{
	[Serializable]public struct PrizeDate
	{
		public string Name;
		public string ImName;
		public GameObject Obj;
	}
	public PrizeDate[] AllPrizeDate;

	public int GetPrizeNumber(string Name)
	{
        // This is a linear search, so if two entries share a name, the first one wins.
        for (int i = 0; i < AllPrizeDate.Length; i++)
        {
            if (AllPrizeDate[i].Name == Name)
            {
                return i;
            }
        }
        // -1 means the name was not found, so callers must check for it before indexing.
        return -1;
	}
}
