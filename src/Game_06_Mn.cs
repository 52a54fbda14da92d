/*
 * Plays the button sound on press and loads the Go_06 scene on release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_06_Mn : MonoBehaviour
{
    public UIEventListener Butt;
    public PlaySo Recorder;

    void Start()
    {
        Butt.onPress += ( go, state ) =>
        {
            if ( state )
                Recorder.Play( "按鈕" );
            else
                SceneManager.LoadScene( "Go_06" );
        };
    }
}
