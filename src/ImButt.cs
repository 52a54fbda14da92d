/*
 * Swaps sprite Sp to Ims[0] while pressed and to Ims[1] on release. The optional label Text is
 * recoloured from TextColors the same way.
 */
using UnityEngine;

public class ImButt : UIEventListener {
    public UISprite Sp;
    public UILabel Text;
    public string[] Ims=new string[2];
    public Color[] TextColors = new Color[2];
    void Start () {
        onPress += (go,state) =>
        {
            if (state)
            {
                Sp.spriteName = Ims[0];
                // Text may be left unassigned, and then only the sprite changes.
                if (Text != null)
                {
                    Text.color = TextColors[0];
                }
            }
            else
            {
                Sp.spriteName = Ims[1];
                if (Text != null)
                {
                    Text.color = TextColors[1];
                }
            }
        };
	}
}
