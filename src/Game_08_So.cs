/*
 * Plays a clip by index through NGUI. Disabling the component silences every Play call.
 */
using UnityEngine;

public class Game_08_So : MonoBehaviour 
{
	public AudioClip[] AllSo;
	void Start () 
	{
		
	}
	public void Play(int n)
	{
		if(!enabled){return;}
        NGUITools.PlaySound(AllSo[n]);
	}
}
