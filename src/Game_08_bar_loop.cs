/*
 * Drives one reel. Go picks a random start image and starts the spin tween. LoadNewIm shows the
 * current image and moves NowIm to the next one, wrapping at the end. While Open is true it
 * replays the spin tween; once Open is false it shows the image and plays the stop tween _Tw.
 */
using UnityEngine;
using System;

public class Game_08_bar_loop : MonoBehaviour 
{
	public string[] ImNames;
	public int NowIm;
	public string NowImName{get{return ImNames[NowIm];}}
	public UISprite Im;
	public TweenPosition Tw;
	public TweenPosition _Tw;
	public bool Open;
    [ContextMenu ("Go")]
	public void Go()
	{
		// The upper bound is exclusive, so the start image is between 0 and Length - 1.
		NowIm = UnityEngine.Random.Range (0, ImNames.Length);
		Open = true;
		Tw.ResetToBeginning ();
		Tw.Play (true);
	}

	public void LoadNewIm()
	{
		_LoadNewIm(NowIm);
		// For example, with 4 images, NowIm goes from 3 back to 0.
		NowIm = (NowIm + 1)%ImNames.Length;
	}
	public void _LoadNewIm(int n)
	{
		Im.spriteName = NowImName;
		if (Open) {
			Tw.ResetToBeginning ();
			Tw.PlayForward ();	
		} else 
		{
			LoadEnd ();
		}
	}

	/// <summary>
	/// Shows the image and plays the stop tween _Tw instead of spinning again.
	/// </summary>
	public void LoadEnd()
	{
		Im.spriteName = NowImName;
		_Tw.ResetToBeginning ();
		_Tw.PlayForward ();
	}
}
