/*
 * Clicking drops a coin while the player has coins left. The click's world x is clamped, mirrored
 * and mapped across the object range to find the drop x. A coin is spawned there, one coin is
 * taken away, and Game_08 is told about the drop.
 */
using UnityEngine;

public class Game_08_SpButt : MonoBehaviour 
{
	public Camera Cam;
	public Transform SpTransform;

	public float SpZ = -0.5f;
	public float MaxSpN = 0.3f;
	void Start () 
	{
        GetComponent<UIEventListener>().onClick +=
        (GO) =>
        {
            // With zero or fewer coins, the click does nothing.
            if (Game_08.Me.NowCoins <= 0) { return; }
            float x = Cam.ScreenToWorldPoint(Input.mousePosition).x;
            // The x value is mirrored as well as clamped. For example, with MaxSpN 0.3, a world x
            // of 0.15 becomes -0.15, so n is -0.5. If MinObjN.x is -1, MaxObjN.x is 1 and
            // GapObjN.x is 2, the drop x is 0 + 1 × -0.5 = -0.5.
            x = -Mathf.Clamp(x,-MaxSpN,MaxSpN);
            float n = x / MaxSpN;
            n = ((Game_08.Me.MaxObjN.x + Game_08.Me.MinObjN.x) / 2) +((Game_08.Me.GapObjN.x/2) * n);
            Game_08.Me.UI.SpTransform.GetComponent<Game_08_Sp>().SpObj(new Vector3(n, Game_08.Me.SpY, SpZ), Game_08_Sp.SpNames.Coin);
            Game_08.Me.NowCoins--;
            Game_08.Me.OnCoinDrop();
        };
	
	}
}
