/*
 * Gives the table's camera, both Peole, the Boll and the SpPo spawn points; Game_06 scales mouse
 * world points by XYScale.
 */
using UnityEngine;

public class Game_06_Table : MonoBehaviour
{
    public _UI UI;
    [System.Serializable]
    public struct _UI
    {
        public Camera Cam;
        public Game_06_Peole P0;
        public Game_06_Peole P1;
        public Game_06_Boll Boll;
        public Transform[] SpPo;
    }

    public float XYScale = 1150f;
}
