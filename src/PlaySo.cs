/*
 * Plays clips from a named list through NGUI's sound helper, either by index or by matching name.
 */
using UnityEngine;

public class PlaySo : MonoBehaviour {
	public So[] Sos;
	[System.Serializable]
	public struct So{
		public string name;
		public AudioClip AC;
	}
	public void Play(int n){
		NGUITools.PlaySound (Sos [n].AC);
	}
	public void Play(string n){
		// No match plays nothing; duplicate names resolve to the earliest entry.
		for (int i = 0; i < Sos.Length; i++) {
			if (n == Sos [i].name) {
				Play (i);
				break;
			}
		}
	}
}
