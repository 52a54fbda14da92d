/*
 * Counts NowTime down to zero in steps of Spacing seconds and reports every value to Del and to
 * the NumberBar display. GoD starts the coroutine and keeps its handle in GoObj, and EndD stops
 * that handle. Setting MaxTime, or calling Rest, puts NowTime back to MaxTime.
 */
using UnityEngine;
using System.Collections;

public class Countdown : MonoBehaviour
{
    public GetNumberIm NumberBar;
    public float NowTime = 999;
    public float _MaxTime;
    public float MaxTime
    {
        set
        {
            // Writing _MaxTime directly bypasses this setter, so NowTime is not reset.
            _MaxTime = value;
            Rest();
        }

        get {
            return _MaxTime;
        }
    }
    public float Spacing = 1;
    public VoidFloatDel Del;
    public Coroutine GoObj;
    void Start()
    {
        
    }
    public IEnumerator Go()
    {
        // The starting value is reported once before the first wait.
        if (Del != null)
        {
            Del(NowTime);
        }
        if (NumberBar != null)
        {
            // The display shows the truncated whole number, so 2.5 shows as 2.
            NumberBar.StartN((int)NowTime);
        }
        while (true)
        {
            yield return new WaitForSeconds(Spacing);
            // Clamped at zero so the exact-zero check below can end the loop. For example, NowTime
            // 1.5 with Spacing 1 reports 0.5 and then 0.
            NowTime = Mathf.Max(0, NowTime - Spacing);
            if (Del != null)
            {
                Del(NowTime);
            }
            if (NumberBar != null)
            {
                NumberBar.StartN((int)NowTime);
            }
            if (NowTime == 0)
            {
                break;
            }
        }
    }
 
    [ContextMenu("start")]
    public void GoD()
    {

        GoObj = StartCoroutine(Go());
    }

    [ContextMenu("rest")]
    public void Rest()
    {
        NowTime = MaxTime;
    }

    [ContextMenu("test1")]
    public void EndD()
    {
        StopCoroutine(GoObj);
    }
}
