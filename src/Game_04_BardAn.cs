using UnityEngine;

public class Game_04_BardAn : MonoBehaviour
{
	public TweenPosition Tw;

	public void Open()
	{
		Tw.from = transform.localPosition;
		// The x factor is -1 or 1, so the tween flies 500 units left or right and 2000 units up
		// from the current position.
		Tw.to = new Vector3(Random.Range(0,2) * 2 -1, 4, 0) * 500 + Tw.from;
		Tw.enabled = true;
	}

	public void Did()
	{
		Destroy(gameObject);
	}
}
