/*
 * Switches a fixed array of objects on and off by index, calling an optional per-index callback
 * with the new state just before each real change. Helpers turn all off, open exactly one, or open
 * a contiguous range, and context menu entries exercise them with TestInt.
 */
using UnityEngine;

public class UI_Array : MonoBehaviour {

	public GameObject[] AllObjs;

	VoidBoolDel[] _ObjDels;
	public VoidBoolDel[] ObjDels{
		get{ 
			// The callback array is created lazily, at AllObjs' length, the first time it is read.
			if (_ObjDels == null) {
				_ObjDels = new VoidBoolDel[AllObjs.Length];
			}
			return _ObjDels;
		}
	}
	public void OnOffObj(int n,bool OnOff){
		// Skipping a matching state means callbacks fire only on real transitions.
		if (AllObjs [n].activeSelf == OnOff) {
			return;
		}
		if (ObjDels [n] != null) {
			ObjDels [n] (OnOff);
		}
		AllObjs [n].SetActive (OnOff);
	}

	public void OnOffAll (bool OnOff){
		for (int i = 0; i < AllObjs.Length; i++) {
			OnOffObj (i, OnOff);
		}
	}

	public void OpenOnly(int n){
		// If n was already on, its callback sees false and then true.
		OnOffAll (false);
		OnOffObj (n, true);
	}

	public void ContinuousObj(int end,int star=0){
		for (int i = 0; i < AllObjs.Length; i++) {
			// The range includes star and excludes end: end 3, star 1 turns on indices 1 and 2
			// only.
			if (i >= star && i < end) {
				OnOffObj (i, true);
			} else {
				OnOffObj (i, false);
			}
		}
	}

	public bool GetObjOnOff (int n){
		return AllObjs [n].activeSelf;
	}

	public int TestInt;
	[ContextMenu("testOnOff")]
	void testOnOff(){
		bool ah = AllObjs[TestInt].activeSelf;
		OnOffObj (TestInt, !ah);
	}

	[ContextMenu("testAll")]
	void testAll(){
		OnOffAll (!AllObjs[0].activeSelf);
	}

	[ContextMenu("onlytest")]
	void onlytest(){
		OpenOnly (TestInt);
	}

	[ContextMenu("continuoustest")]
	void continuoustest(){
		ContinuousObj (TestInt, 0);
	}


}
