using UnityEngine;

/// <summary>
/// Moves the player sideways between the three x positions in PlayerXs and keeps its y fixed.
/// </summary>
public class Game_04_Player : MonoBehaviour {
	public TweenPosition Tw;
	public TweenScale JTw;

	public float[] Xs { get { return Game_04.Me.UI.PlayerXs; }}
	public int NowX { get { return Game_04.Me.UI.NowL; }}

	void Start ()
	{
		// Both tween ends keep the starting y, so lane moves are purely horizontal.
		Tw.from.y = transform.localPosition.y;
		Tw.to.y = transform.localPosition.y;
	}

	public void Move (int n)
	{
		// Converts lane -1..1 to array index 0..2.
		n += 1;
		// Starting from the current x lets a second swipe mid-move continue smoothly from where
		// the player is.
		Tw.from.x = transform.localPosition.x;
		Tw.to.x = Xs[n];
		Tw.ResetToBeginning ();
		Tw.Play (true);
	}
}
