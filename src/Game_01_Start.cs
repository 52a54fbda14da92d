/*
 * Controls one falling star: it picks a random sprite, falls under gravity derived from Mod.Speed,
 * and is destroyed after 5 s unless the player's trigger catches it. A catch scores, plays the
 * star's tweens and spawns a number showing Mod.Score.
 */
using UnityEngine;
using System;

public class Game_01_Start : MonoBehaviour {

    public Rigidbody2D rb2d;
    
    public static string[] ImTexts = new string[] { "Star_0", "Star_1", "Star_2", };

    public GameObject  Number;

	public AudioClip EatSo;
    
	void Start () {
        // The integer Range excludes its upper bound, so any name in ImTexts can be picked.
        GetComponent<UISprite>().spriteName = ImTexts[UnityEngine.Random.Range(0, ImTexts.Length)];

        // Speed times 4096: the default of 0.1 gives a gravity scale of about 410.
        rb2d.gravityScale = Game_01.Me.Mod.Speed * 2048 * 2;
        Destroy(gameObject, 5);
        float StarS = UnityEngine.Random.Range(0f, 2f);
        GetComponent<Rigidbody2D>().velocity = new Vector3(0,-StarS, 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player")
        {
			NGUITools.PlaySound(EatSo);
            Game_01.Me.EarnScore();

            // With the collider off, a star scores only once; removing the Rigidbody stops its
            // fall while the tweens play over its last second.
            GetComponent<Collider2D>().enabled = false;

            Destroy(rb2d);

            Destroy(gameObject, 1);

            UITweener[] a = GetComponents<UITweener>();

            for (int i = 0; i < a.Length; i++)
            {
                a[i].enabled = true;
            }

            GameObject mNumber = Instantiate(Number);

            mNumber.transform.parent = Game_01.Me.transform;

            mNumber.transform.position = transform.position;

            mNumber.transform.localScale = Vector3.one;

            SpNumber sp = mNumber.GetComponent<SpNumber>();

            sp.Nob = Game_01.Me.Mod.Score;

        }
    }
}
