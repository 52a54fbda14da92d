/*
 * Holds a current and a maximum score, mirroring each assignment into optional labels formatted
 * with Inx and into number images, and fires AllDel when the score reaches a nonzero maximum or
 * ZeroDel at zero or below.
 */
using UnityEngine;

public class ScoreBar : MonoBehaviour {

	public VoidDel ZeroDel;
	public VoidDel AllDel;
	public int _Max=50;
	public int _Now;
	public int Inx=3;
	public GetNumberIm ScoreIm;
	public GetNumberIm MaxScoreIm;
	public UILabel ScoreText;
	public UILabel MaxScoreText;
	public int Max{
		get{ return _Max; }
		set{
			if (MaxScoreText != null) {
				MaxScoreText.text = MyCalculate.IntString (value, Inx);
			}
			if (MaxScoreIm != null) {
				MaxScoreIm.StartN (value);
			}
			_Max = value;
		}
	}
	public int Now{
		get{ return _Now; }
		set{
			if (ScoreText != null) {
				ScoreText.text = MyCalculate.IntString (value, Inx);
			}
			if (ScoreIm != null) {
				ScoreIm.StartN (value);
			}
			// Both checks use the incoming value before _Now is stored, so handlers reading Now
			// still see the old score.
			if(value>=Max&&AllDel!=null&&Max!=0){
                AllDel();
			}
			if (value <= 0 && ZeroDel!=null) {
                ZeroDel();
			}
			_Now = value;
		}
	}

	// Use this for initialization
	void Start () {
		// Re-assigning the backing values refreshes the displays, and Max is set first so the
		// AllDel check for Now compares against it.
		Max = _Max;
		Now = _Now;
	}
}
