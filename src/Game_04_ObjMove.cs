/*
 * Moves a spawned object down its lane. Each move lasts 4096/Speed seconds, and Open pins both
 * tween ends to the x of lane index n (0–2).
 */
using UnityEngine;

public class Game_04_ObjMove : MonoBehaviour
{
	public TweenPosition Tws;

	void Start()
	{
		Tws.duration = 4096 / Game_04.Me.Mod.Speed;
	}

	public void Open(int n)
	{
		Tws.from.x = Game_04.Me.UI.PlayerXs[n];
		Tws.to.x = Game_04.Me.UI.PlayerXs[n];
	}
}
