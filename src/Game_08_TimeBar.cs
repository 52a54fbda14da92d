/*
 * Holds inspector fields for a countdown bar. No behavior is defined in this class.
 */
using UnityEngine;
using UnityEngine.Events;

public class Game_08_TimeBar : MonoBehaviour 
{
	public GetNumberIm MNumber;
	public GetNumberIm SNumber;
	public GameObject Imobj;
	public int nowSecond;
	public int MaxSecond = 120;
	public int GetCoinsNumber = 10;
	public UnityEvent ToLoop;
	public UnityEvent ToZero;
	public GameObject FlyCoin;
}
