using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reads a published sheet as CSV; after GetTable, mDate[row][column] holds each cell.
/// </summary>
public class GetGoogleTab : MonoBehaviour
{
    public string Url;

    public List<string[]> mDate = new List<string[]>();

    public IEnumerator GetTable()
    {
        WWW www = new WWW(Url);

        yield return www;

        mDate.Clear();
        foreach (string line in www.text.Split('\n'))
        {
            if (line.Trim().Length > 0)
            {
                mDate.Add(line.TrimEnd('\r').Split(','));
            }
        }
    }
}
