/*
 * Tints sprite Sp with colors[0] while pressed and colors[1] on release, through UIEventListener's
 * onPress.
 */
using UnityEngine;

public class ColorButt : UIEventListener {
    public UISprite Sp;
    public Color[] colors = new Color[2];
	void Start () {
        onPress += (go,state) =>
        {
            if (state)
            {
                Sp.color = colors[0];
            }
            else
            {
                Sp.color = colors[1];
            }
        };
	}
}
