/*
 * Reports a collected key to Game_08 once; later ToDid calls do nothing because hasInform stays
 * set.
 */
using UnityEngine;
public class Game_08_Key : MonoBehaviour 
{
    bool hasInform;
    public void ToDid()
    {
        if (!hasInform)
        {
            Game_08.Me.PlayerGotAKey();
            Debug.Log("Player got a key.");
            hasInform = true;
        }
    }
}
