using UnityEngine;
using UnityEngine.Events;
using System.Collections;

/// <summary>
/// One bird. Start adds a random visual and aims the flight at the mirrored x. A press disables the
/// collider and fires TuEvent. ToTuch plays the death animation, scores through GetBird and removes
/// the bird two seconds later.
/// </summary>
public class Game_05_Obj : MonoBehaviour
{
	public Game_05_Mod Mod;
	public GameObject FlyNumber;
	public TweenPosition Tw;
	public Collider2D Coll;
	public ChAn An;
	public mDiceGameObject Dice;
	public UnityEvent TuEvent;
	public UnityEvent DidEvent;

	void Start()
	{
		Coll.GetComponent<UIEventListener>().onPress += (GameObject go, bool state) =>{
			if (state)
			{
				// Disabled first so a second press on the same bird cannot score again.
				Coll.enabled = false;
				TuEvent.Invoke();
			}
		};
		GameObject go = MyCalculate.SpObj(Dice.GetT(), transform, Vector3.zero);
		// The collider is placed under the spawned visual so it moves with it.
		Coll.transform.parent = go.transform;
		Tw.from = transform.localPosition;
		// The target is the mirrored x: a bird spawned at x = 1300 flies to -1300, at a newly
		// drawn height.
		Tw.to = new Vector3(-transform.localPosition.x, Mod.NowBirdY, 0);
	}

	public void ToTuch()
	{
		An.Ch("dead", false);
		// Stopping the tween freezes the bird where it was hit.
		Tw.enabled = false;
		GameObject go = MyCalculate.SpObj(FlyNumber, Game_05.Me.transform, transform.localPosition);
		// Set right after spawning, before the popup's Start reads it.
		go.GetComponentInChildren<Game_05_FlyNumber>().Number = Game_05.Me.Mod.OneTuScore;
		Game_05.Me.So.PlaySo(0);
		// The collider is moved back under this object, and then its own position and rotation
		// tweens play.
		Coll.transform.parent = transform;
		Coll.GetComponent<TweenPosition>().enabled = true;
		Coll.GetComponent<TweenRotation>().enabled = true;
		Game_05.Me.GetBird();
		StartCoroutine (_ToTuch());
	}

	IEnumerator _ToTuch(){
		// The two-second wait gives the death animation and popup time to play before the bird is
		// removed.
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}

	public void Did()
	{
		// DidEvent fires before Destroy, while the object still exists for its listeners.
		DidEvent.Invoke();
		Destroy(gameObject);
	}
}
