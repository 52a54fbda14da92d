/*
 * Forwards the application pause callback to two inspector events: OpenPause when the app pauses
 * and ClosePause when it resumes.
 */
using UnityEngine;

public class PauseCon : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent OpenPause;
    public UnityEngine.Events.UnityEvent ClosePause;

    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            OpenPause.Invoke();
        } else
        {
            ClosePause.Invoke();
        }
    }
}
