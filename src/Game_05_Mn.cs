using UnityEngine;
using System.Collections;

/// <summary>
/// Menu scene. Pressing the button plays sound 0, and releasing loads "Go_05". Birds spawn in the
/// background the same way as in Game_05.
/// </summary>
public class Game_05_Mn : MonoBehaviour
{
	public Game_05_Mod Mod;
	public mDiceGameObject BirdDice;
	public Game_05_So So;
	public UIObj UI;

	void Start ()
	{
		UI.Butt.onPress += (GameObject go, bool state) =>
		{
			if (state)
				So.PlaySo(0);
			else
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Go_05");
		};
		StartCoroutine (SpBirds ());
	}

	/// <summary>
	/// Endless loop that spawns one bird every Mod.SpTime seconds while this component runs.
	/// </summary>
	public IEnumerator SpBirds(){
		for(;;){
			SpBird ();
			yield return new WaitForSeconds(Mod.SpTime);
		}
	}

	public void SpBird()
	{
		// a is -1 or 1. It picks the side (x = ±1300) and mirrors the bird with its x scale.
		int a =  Random.Range(0, 2) * 2 - 1;
		GameObject go = MyCalculate.SpObj(BirdDice.GetT(), transform, new Vector3(1300*a, Mod.NowBirdY, 0));
		go.transform.localScale = new Vector3(a,1,1);
	}

	[System.Serializable]
	public struct UIObj
	{
		public UIEventListener Butt;
	}
}
