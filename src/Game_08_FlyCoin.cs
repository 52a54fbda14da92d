/*
 * Starts the coin's position tween from a randomly shifted path after a random delay, and destroys
 * the coin when Did is called.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class Game_08_FlyCoin : MonoBehaviour 
{
	public Vector2 RandomV2;
	public TweenPosition Tw;
	void Start () 
	{
		// The integer overload of Random.Range excludes the upper bound, so each offset runs from
		// -50 to 49.
		RandomV2 = new Vector2(UnityEngine.Random.Range(-50,50),UnityEngine.Random.Range(-50,50));
		// The same offset is added to both ends of the tween, so the path shape stays the same and
		// only its place moves.
		Tw.from += (Vector3)RandomV2;
		Tw.to += (Vector3)RandomV2;
		Tw.delay = UnityEngine.Random.Range(0.0f,0.5f);
		Tw.enabled = true;
	}
	public void Did()
	{
		Destroy (gameObject);
	}
}
