/*
 * Lane object. On spawn, half of them lose Badobj. Touching the player while Jump is set scores
 * and sends the bird off. Touching without a jump, with Badobj still present, slows the game and
 * removes Badobj. Amount counts "obj"-tagged spawns, and uAmount counts those that reach Did.
 */
using UnityEngine;

public class Game_04_Obj : MonoBehaviour
{
	public static int uAmount = 0;

	public Game_04_ObjMove Move;
	public Game_04_BardAn An;
	public GameObject Badobj;
	public AudioClip[] Sos;
	public static int Amount = 0;

	void Start()
	{
		if (tag == "obj")
			Amount++;
		// Random.Range(0,2) returns 0 or 1, so this removes Badobj half the time.
		if (Random.Range(0,2) == 0)
		Destroy(Badobj);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			if (Game_04.Me.Jump)
			{
				NGUITools.PlaySound(Sos[0]);
				// Detaching the bird means it stops following this object's tween and is not
				// destroyed along with it in Did.
				An.transform.parent = transform.parent;
				An.Open();
				Game_04.Me.GainScore();
				// Only the sprite is removed. The object keeps moving until Did destroys it.
				Destroy(GetComponent<UISprite>());
			}
			else if (Badobj != null)
			{
				NGUITools.PlaySound(Sos[1]);
				Game_04.Me.Slow(1);
				Destroy(Badobj);
			}
		}
	}

	public void Did()
	{
		// Destroy takes effect at the end of the frame, so the counter below still runs.
		Destroy(gameObject);
		if (tag == "obj")
			uAmount++;
	}
}
