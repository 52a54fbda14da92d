/*
 * Fills one prize row with the prize's sprite and count, then makes it visible.
 */
using UnityEngine;
public class Game_08_PrizeBar : MonoBehaviour 
{
	public UISprite Im;
	public GetNumberIm Number;
	public void Open(Game_08_PrizeDate.PrizeDate Date,int n)
	{
		Im.spriteName = Date.ImName;
		Number.StartN (n);
		gameObject.SetActive (true);
	}
}
