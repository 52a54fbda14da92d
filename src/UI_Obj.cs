/*
 * Coroutines that activate or deactivate this object, calling one delegate before the change and
 * another after waiting n seconds.
 */
using UnityEngine;
using System.Collections;

public class UI_Obj : MonoBehaviour {

	public UIEventListener[] Butts;
	public VoidDel OpenDel;
	public VoidDel _OpenDel;
	public VoidDel EndDel;
	public VoidDel _EndDel;
	public IEnumerator Open(int n){
		if (OpenDel != null) {
			OpenDel ();
		}
		this.gameObject.SetActive (true);
		yield return new WaitForSeconds (n);
		if (_OpenDel != null) {
			_OpenDel ();
		}
	}
	public IEnumerator End(int n){
		if (EndDel != null) {
			EndDel ();
		}
		// If this coroutine runs on this object, deactivating it stops the coroutine here.
		this.gameObject.SetActive (false);
		yield return new WaitForSeconds (n);
		if (_EndDel != null) {
			_EndDel ();
		}
	}
}
