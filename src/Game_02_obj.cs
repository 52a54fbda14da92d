/*
 * Represents one doll that shows its Score on a number display. It leaves its box once a raycast
 * up from f hits itself or a collider tagged C. On exiting a trigger tagged Did, it lets its box
 * spawn a replacement and destroys itself.
 */
using UnityEngine;

public class Game_02_obj : MonoBehaviour {

    public bool Out = false;

    int _Score = 0;

    public int Score
    {
        get { return _Score; }
        set
        {
            // The display is updated before the value is stored.
            ScoreBar.StartN(value);

            _Score = value;
        }
    }

    public GetNumberIm ScoreBar;

    public GameObject f;

    public Collider2D Coll2d;

    public ChAn An;

	void Start () {
        Score = 1;
	}

    void Update()
    {
        // A disabled collider means the box is inactive, and Out makes the release happen only
        // once.
        if ((Coll2d.enabled==false)||(Out))
        {
            return;
        }

        RaycastHit2D mRayCast2d = Physics2D.Raycast(f.transform.position, Vector2.up);

        if (mRayCast2d.collider == null)
        {
            return;
        }

        if ((this.gameObject == mRayCast2d.collider.gameObject) || (mRayCast2d.collider.tag == "C"))
        {
            Destroy(ScoreBar.transform.parent.gameObject);

            An.Ch("up");

            // Moving to the grandparent takes the doll out of its box.
            this.transform.parent = this.transform.parent.parent;
            
            Out = true;
        }
    }

    public Game_02_Criterium belongCriterium;

    public void SetBelongCriterium(Game_02_Criterium criterium){
        belongCriterium = criterium;
    }

    void InformCriteriumDropOut(){
        if (belongCriterium != null){
            belongCriterium.SetDollDropOut();
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == ("Did"))
        {
            InformCriteriumDropOut();

            Destroy(this.gameObject);
        }
    }

}
