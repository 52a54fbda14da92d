/*
 * Drives the start button: a press plays TuSo and a release loads scene Go_01. The frame rate is
 * capped at 60 on wake, and the sheet loader shows the button.
 */
using UnityEngine;

public class Game_01_Mn : MonoBehaviour {

    public UIEventListener GoButt;

    public AudioClip TuSo;
        
    void Awake()
    {
        Application.targetFrameRate = 60;
    }

	void Start () {
        GoButt.onPress += delegate (GameObject go, bool state)
        {
            if (state == false)
            {
                Application.LoadLevel("Go_01");
            }
            else
            {
                NGUITools.PlaySound(TuSo);
            }                       
        };
    }
}
