/*
 * Shows an integer as a row of sprite digits. StartN turns the number into text with
 * MyCalculate.IntString and Length, destroys or instantiates copies of N until there is one child
 * per character, and names each sprite ImName plus its character. UIGrid is re-enabled afterwards
 * so it lays the children out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetNumberIm : MonoBehaviour
{
    public GameObject N;
    public int _Number;
    public List<GameObject> AllN;
    public string ImName;
    public int Number {set {
            // Redraws before storing, so the display changes even if the stored value is the same.
            StartN(value);
            _Number = value;
        }
        get {

            return _Number;
        }
    }
    [ContextMenu("test")]
    public void test() {
        StartN(Number);
    }

    public int Length = 0;
    public void StartN(int n)
    {
        if (AllN == null)
        {
            AllN = new List<GameObject>();
        }

        string Text = MyCalculate.IntString(n, Length);
        while (true)
        {
            // Surplus digit objects are removed from the front. For example, going from 3
            // characters to 1 destroys two, and the remaining object is reused for the first
            // character.
            if (Text.Length < AllN.Count)
            {
                Destroy(AllN[0]);
                AllN.Remove(AllN[0]);
            }
            else {
                break;
            }
        }
        for (int i = 0; i < Text.Length; i++)
        {
            if (i >= AllN.Count)
            {
                // New digits are parented here with unit scale and zero position and rotation,
                // leaving placement to the grid.
                GameObject GG = Instantiate(N);
                GG.transform.parent = transform;
                GG.transform.localScale = Vector3.one;
                GG.transform.localPosition = Vector3.zero;
                GG.transform.localRotation = Quaternion.Euler(Vector3.zero);
                AllN.Add(GG);

            }
            // For example, ImName "n_" and character '7' select sprite "n_7".
            AllN[i].GetComponent<UISprite>().spriteName = ImName + Text[i];
        }

        GetComponent<UIGrid>().enabled = true;
    }

}
