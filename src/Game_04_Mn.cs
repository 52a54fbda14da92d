/*
 * Menu start button: pressing plays So at volume 2, and releasing loads "Go_04".
 */
using UnityEngine;

public class Game_04_Mn : MonoBehaviour
{
    public UIEventListener Butt;
    public AudioClip So;

	void Awake()
	{
		// Time.timeScale persists across scene loads, and the game scenes leave it at 0 or 0.5, so
		// it is reset here.
		Time.timeScale = 1;
	}

    void Start()
    {
		Butt.onPress += (GameObject go, bool b) =>{
			if (b)
				NGUITools.PlaySound(So, 2);
			else
				Application.LoadLevel("Go_04");	
		};
    }
}
