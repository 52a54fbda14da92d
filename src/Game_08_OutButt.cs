/*
 * When the attached button is released, tells Game_08's UI group to open only panel 1.
 */
using UnityEngine;

public class Game_08_OutButt : MonoBehaviour 
{
	public TimeLoop mLoop;
	public GetNumberIm Number;
    void Start()
    {
        GetComponent<UIEventListener>().onPress += (GO, state) =>
        {
            // NGUI reports state as false on release.
            if (!state)
            {
                Game_08.Me.UI.G.OpenOnly(1);
            }
        };
    }
}
