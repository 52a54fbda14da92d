/*
 * Wires the two result panels. Closing panel 0 starts the countdown. Opening panel 1 stops the
 * countdown and fills both score bars. Pressing panel 1 reloads scene "Mn_03".
 */
using UnityEngine;

public class Game_03_Array : UI_Array
{
    public GetNumberIm ScoreBar;
    public GetNumberIm ScorePBar;

    void Start()
    {
        ObjDels[0] += (b) =>
        {
            if (!b)
            {
                Game_03.Me.countdown.GoD();
            }
        };

        // Releasing the "B0" child closes panel 0, which fires the ObjDels[0] handler above with
        // false and so starts the countdown.
        AllObjs[0].transform.Find("B0").
            GetComponent<UIEventListener>().onPress += (GameObject go, bool state) =>
        {
            if (!state)
            {
                OnOffObj(0, false);
            }
        };
        ObjDels[1] += (b) =>
        {
            if (b)
            {
                Game_03.Me.countdown.EndD();
                print("開始結算分數");
                ScoreBar.Number = Game_03.Me.Score;
                // This is integer division, so a Score of 95 with Point 10 shows 9.
                ScorePBar.Number = Game_03.Me.Score / Game_03.Me.Mod.Point;
            }
        };
        AllObjs[1].GetComponent<UIEventListener>().onPress += (GameObject go, bool state) =>
        {
            if (!state)
                Application.LoadLevel("Mn_03");
        };
    }
}
