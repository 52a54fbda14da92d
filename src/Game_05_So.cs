/*
 * Plays the clip in Sos at index n through NGUITools.
 */
using UnityEngine;

public class Game_05_So : MonoBehaviour
{
    public AudioClip[] Sos;

    public void PlaySo( int n )
    {
        NGUITools.PlaySound( Sos[n] );
    }
}
