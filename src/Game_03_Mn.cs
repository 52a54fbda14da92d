/*
 * Menu start button for this game: pressing plays So, and releasing loads scene "Go_03".
 */
using UnityEngine;

public class Game_03_Mn : MonoBehaviour
{
    public UIEventListener Butt;
    public AudioClip So;

    void Start()
    {
        Butt.onPress += (GameObject go, bool state) =>
        {
            if (!state)
                Application.LoadLevel("Go_03");
            else
                NGUITools.PlaySound(So);
        };
    }
}
