/*
 * Obstacle. When an object tagged "Player" enters it, it plays So, slows the game for one scaled
 * second and destroys itself.
 */
using UnityEngine;

public class Game_04_BadObj : MonoBehaviour
{
	public Game_04_ObjMove Move;
	public AudioClip So;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			NGUITools.PlaySound(So);
			Game_04.Me.Slow(1);
			Did();
		}
	}

	public void Did()
	{
		Destroy(gameObject);
	}
}
