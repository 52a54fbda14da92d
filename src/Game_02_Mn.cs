/*
 * Drives the start button: a press plays ButtSo and a release loads scene Go_02. The sheet loader
 * activates the button once the table is read.
 */
using UnityEngine;

public class Game_02_Mn : MonoBehaviour {

    public UIEventListener butt;

	//sound effect
	public AudioClip ButtSo;

    // Use this for initialization
    void Start () {
        butt.onPress += delegate (GameObject go, bool state)
        {
            if (state == false)
            {
                Application.LoadLevel("Go_02");
            }
            else
            {
				//sound effect
				NGUITools.PlaySound(ButtSo);

            }
               
        };
    }
}
