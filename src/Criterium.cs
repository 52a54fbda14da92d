/*
 * Moves an object around the points in AllP by retargeting TweenTransform Tw from the current
 * point to the next one. It waits AllT of the next point in seconds, calls that point's PDels
 * entry if set, and advances. The index wraps with modulo, so after the last point it returns to
 * point 0.
 */
using UnityEngine;
using System.Collections;

public class Criterium : MonoBehaviour
{

    public GameObject[] AllP;
    public float[] AllT;
    public VoidDel[] _PDels=new VoidDel[0];
    public VoidDel[] PDels {
        get {
            // Sized to AllP on first read. AllT is indexed the same way, so it needs at least as
            // many entries as AllP.
            if (_PDels.Length==0) {
                _PDels = new VoidDel[AllP.Length];
            }
            return _PDels;
        }
    }
    public TweenTransform Tw;
    public int NowP;
 
    public IEnumerator Go()
    {
        while (true) {
            int NextP = (NowP + 1) % AllP.Length;
            Tw.from = AllP[NowP].transform;
            Tw.to = AllP[NextP].transform;
            Tw.duration = AllT[NextP];
            Tw.ResetToBeginning();
            Tw.enabled = true;
            yield return new WaitForSeconds(Tw.duration);

            if (PDels[NextP] != null)
            {
                PDels[NextP]();
            }
            NowP =NextP;
        }
            

    }
	
}
