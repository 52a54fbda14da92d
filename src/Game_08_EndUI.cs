/*
 * Both end buttons restore the time scale to 1, since the scene may have been paused, and then
 * load the Mn_08 scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_08_EndUI : MonoBehaviour
{
    public UIEventListener[] Butts;
    public GameObject PrizeObj;
    public GameObject Prize;
    void Start()
    {
        Butts[0].onClick += ( go ) =>
        {
            print( "確定" );
            Time.timeScale = 1;
            SceneManager.LoadScene( "Mn_08" );
        };
        Butts[1].onClick += ( go ) =>
        {
            print( "馬上查看" );
            Time.timeScale = 1;
            SceneManager.LoadScene( "Mn_08" );
        };
    }
}
