/*
 * Flashes sprite f by toggling it on each Del event from its TimeLoop.
 */
using UnityEngine;

public class Game_06_TimeBar : MonoBehaviour
{
    public GetNumberIm MinuteBar;
    public GetNumberIm SecondBar;
    public UISprite f;

    void Start()
    {
        f.GetComponent<TimeLoop>().Del += () =>
        {
            f.enabled = !f.enabled;
        };
    }

}
