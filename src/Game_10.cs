/*
 * Defines no behavior; Start and Update have empty bodies.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_10 : MonoBehaviour 
{
	void Start () 
	{
		
	}

	void Update () 
	{

	}
}
