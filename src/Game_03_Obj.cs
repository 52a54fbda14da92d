/*
 * One card. A holds the card's value, setting OK plays the open or close animation, and releasing
 * Butt hands this card to Game_03.CheckCards.
 */
using UnityEngine;

public class Game_03_Obj : MonoBehaviour
{
    public int Nob;
    public string A;
    public UIEventListener Butt;
    public Collider2D Coll;
    public Game_03_CardAn An;

    public bool _OK = false;

    public bool OK
    {
        get { return _OK; }
        set
        {
            // Only an actual change animates, so assigning the value the card already has does not
            // replay Open or Close.
            if (_OK != value)
            {
                if (value)
                    An.Open();
                else
                    An.Close();

                // Stored after the animation call, so OK still reads the old value while Open or
                // Close is starting.
                _OK = value;
            }
        }
    }

    void Start()
    {
        Butt.onPress += (GameObject go, bool state) =>
        {
            if (!state)
                Game_03.Me.CheckCards(this);
        };
    }
}
