/*
 * Fires Del and TheEvent every Time seconds after an initial Delay, counting ticks in n. Open
 * re-enables the component and starts another loop.
 */
using UnityEngine;
using System.Collections;

public class TimeLoop : MonoBehaviour {
	public VoidDel Del;
    public UnityEngine.Events.UnityEvent TheEvent;
    public int n;
	public float Delay;
	public float Time=1f;

    // Use this for initialization
	void Start () {
		StartCoroutine(StartDel());
	}
	public void Open(){
		this.enabled = true;
		// Each call starts a further coroutine, so calling Open while a loop runs makes two loops
		// tick side by side.
		StartCoroutine (StartDel());
	}

	public IEnumerator StartDel(){
		yield return new WaitForSeconds (Delay);
		// The loop never ends on its own; it stops when its coroutine is stopped or its object is
		// deactivated or destroyed.
		while (true) {
			if (Del != null) {
				Del ();
			}
            TheEvent.Invoke();
            n++;
			yield return new WaitForSeconds (Time);
		}
	}
		
}
