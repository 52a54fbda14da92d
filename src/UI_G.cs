/*
 * StartG shows only object n, replays the tween, sets the time scale to ChTime and runs that
 * index's callback. End hides the tweened widget and all objects and sets the time scale to n.
 */
using UnityEngine;

public class UI_G : MonoBehaviour {
	public UITweener Tw;
	public GameObject[] Objs;
	public UIEventListener[] Butts;
	public float ChTime;

	public VoidDel[] Dels=new VoidDel[0];
	public void StartG(int n){
		// Dels is sized to match Objs on first use while it is still empty.
		if (Dels.Length == 0) {
			Dels = new VoidDel[Objs.Length];
		}
		Time.timeScale = ChTime;
		Tw.ResetToBeginning ();
		Tw.enabled = true;
		for (int i = 0; i < Objs.Length; i++) {
			Objs [i].SetActive (n == i);
		}
		if (Dels [n] != null) {
			Dels [n] ();
		}

	}


	public void End(int n=1){
		Tw.gameObject.GetComponent<UIWidget> ().alpha = 0;
		Time.timeScale = n;
		foreach (var item in Objs) {
			item.SetActive (false);
		}
	}
}
