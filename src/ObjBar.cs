/*
 * Shows a count as the first Number objects of Objs being active, and fires ZeroDel or AllDel when
 * the stored count reaches either end.
 */
using UnityEngine;

public class ObjBar : MonoBehaviour {
    public GameObject[] Objs;
    public VoidDel ZeroDel;
    public VoidDel AllDel;
    public int _Number = 5;
    public int Number {
        get { return _Number; }
        set {

			for (int i = 0; i < Objs.Length; i++) {
				Objs [i].SetActive (i < value);
			}
			
			// Objects are toggled with the raw value but the stored count is clamped: setting 8
			// with 5 objects activates all five, stores 5 and fires AllDel.
			_Number = Mathf.Clamp (value, 0, Objs.Length);

			if (_Number <= 0 && ZeroDel != null) {
				ZeroDel ();
			}
			if (_Number >= Objs.Length && AllDel != null) {
				AllDel ();
			}


        }
    }

}
