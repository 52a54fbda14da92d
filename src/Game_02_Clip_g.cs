/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

public class Game_02_Clip_g : MonoBehaviour {

}
