/*
 * Hides the system cursor and draws Sp in its place, moving it every frame to the mouse's world
 * position plus offset P. Sp tilts 20 degrees while the left button is down, and So plays on each
 * press.
 */
using UnityEngine;

public class MouseCh : MonoBehaviour {
    public GameObject Sp;
    public Camera Tcamera;
    public AudioClip So;
    public Vector3 P;
    void Start()
    {
        Tcamera =  GetComponent<Camera>();
        // Only lossyScale.x is used, and it scales all three components of P alike, once at start.
        P *= transform.lossyScale.x;
        Cursor.visible = false;
    }
	void Update()
    {
        Sp.transform.position = Tcamera.ScreenToWorldPoint(Input.mousePosition) + P;

        if (Input.GetMouseButtonDown(0))
        {
            // The cursor is hidden again on each press and release in case it became visible.
            Cursor.visible = false;
            Sp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 20));
            if (So != null)
            {
                NGUITools.PlaySound(So);
            }
            
        }
        if (Input.GetMouseButtonUp(0)) {
            Cursor.visible = false;
            Sp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
    }

    
}
