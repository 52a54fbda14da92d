/*
 * Manages one doll box, which snaps to slot NowP of AllP. Handlers on PDels 0, 5 and 7 switch the
 * box between two states. Active turns on its colliders and the doll's physics, with a positive
 * panel depth; inactive turns them off and negates the depth. Slot 7 also spawns a replacement
 * doll once the previous one has dropped out.
 */
using UnityEngine;

public class Game_02_Criterium : Criterium
{
    public GameObject PObj;

    public GameObject Obj;

    public Game_02_obj _obj;

    public GameObject Objd;

    public Transform ObjTransform
    {
        get
        {
            return PObj.transform;
        }
    }

    void Awake()
    {
        DepthInt = this.GetComponent<UIPanel>().depth;

        this.transform.localPosition = AllP[NowP].transform.localPosition;

        // Slots 0 to 4 start active, and any other slot starts inactive.
        if (NowP == 0 || NowP == 1 || NowP == 2 || NowP == 3 || NowP == 4)
        {
            OnGo();
        }
        else
        {
            OnOut();
        }

    }

    int GoInt = 0;
    int DepthInt = 0;
    bool dollHasDropOut = false;
    int OutInt = 5;
    int SpInt = 7;

    void Start()
    {
        PDels[GoInt] += delegate()
        {
            OnGo();
        };

        PDels[OutInt] += delegate()
        {
            OnOut();
        };

        PDels[SpInt] += delegate()
        {
            OnSp();
            OnOut();
        };

        StartCoroutine(Go());
    }

    void OnGo()
    {
        // A doll marked Out has left the box, so its physics is left alone.
        if (_obj != null && _obj.Out == false)
        {
            Obj.GetComponent<Collider2D>().enabled = true;
            Obj.GetComponent<Rigidbody2D>().isKinematic = false;

        }

        Objd.GetComponent<Collider2D>().enabled = true;

        ChDepth(true);
    }

    void OnOut()
    {
        if (_obj != null && _obj.Out == false)
        {
            Obj.GetComponent<Collider2D>().enabled = false;
            Obj.GetComponent<Rigidbody2D>().isKinematic = true;
        }

        Objd.GetComponent<Collider2D>().enabled = false;

        ChDepth(false);
    }

    void ChDepth(bool b)
    {
        UIPanel p = this.GetComponent<UIPanel>();

        // With a panel depth of 12, active gives depth and sortingOrder 12 with the doll's
        // renderer at 11; inactive gives -12 and -13.
        int mInt = b ? 1 : -1;

        p.depth = DepthInt * mInt;

        p.sortingOrder = p.depth;

        if (_obj != null)
        {
            _obj.An.An.GetComponent<MeshRenderer>().sortingOrder = p.sortingOrder - 1;
        }
    }

    [ContextMenu("SpDoll")]
    void OnSp()
    {
        //替換新娃娃
        if ((_obj == null) && dollHasDropOut)
        {
            dollHasDropOut = false;

            Obj = Instantiate(PObj);
            Obj.transform.parent = this.gameObject.transform;
            _obj = Obj.GetComponent<Game_02_obj>();
            
            _obj.SetBelongCriterium(this);

            // The local position comes from PObj's world position plus one unit up, and the scale
            // from the copy's own world scale.
            Obj.transform.localPosition = ObjTransform.position + Vector3.up;
            Obj.transform.localScale = Obj.transform.lossyScale;
        }
    }

    public void SetDollDropOut()
    {
        dollHasDropOut = true;
    }

    [ContextMenu("test")]
    void Test()
    {
        UIPanel p = this.GetComponent<UIPanel>();

        p.depth = -50;

        p.sortingOrder = -50;

        _obj.An.An.GetComponent<MeshRenderer>().sortingOrder = p.sortingOrder - 1;
    }
}
