/*
 * Controls the claw. It steps sideways within about ±582 local units, and its tweens run the grab.
 * A doll becomes the target only while both ColliderDetects report the same object. When a tween
 * finishes playing backward, TwIsOK either carries the target to Game_02.GetADoll through the end
 * animation or plays Tws back and ends the turn. ButtG stays active from release until that
 * sequence ends.
 */
using UnityEngine;
using System.Collections;

public class Game_02_Clip : MonoBehaviour {

    public static Game_02_Clip Me;

    public GameObject NumberObj;

    public GameObject G;

    public TweenPosition Tw;

    public UITweener[] Tws;

    public UITweener EndTw;

    public Transform LanObj;

    public ColliderDetect[] Detects;

    public float Lan
    {
        get
        {
            return LanObj.localPosition.y;
        }
    }

    public float Speed = 10;

    void Awake()
    {
        Me = this;
    }

    void Update()
    {
        // Keyboard mirror of the on-screen controls: a acts like b0, and the left and right arrows
        // like b1 and b2.
        if (Input.GetKeyDown("a"))
        {
            StartCoroutine(mKeyDon());
        }

        if (Input.GetKeyUp("a"))
        {
            StartCoroutine(mKeyUp());
        }

        if (Input.GetKey("left"))
        {
            KeyMove(-1);
        }

        if (Input.GetKey("right"))
        {
            KeyMove(1);
        }

        // While both detectors hold the same object, the Tws are stopped where they are.
        if (Detects[0].Open != null && Detects[1].Open != null && Detects[0].Open == Detects[1].Open)
        {
            NowObj = Detects[0].Open.GetComponent<Game_02_obj>();

            for (int i = 0; i < Tws.Length; i++)
            {
                Tws[i].enabled = false;
            }
        }
        else
        {
            NowObj = null;
        }

        if (NowObj != null)
        {
            // LanBool remembers whether the target sits above LanObj, so a log prints only on a
            // change.
            bool mLan = NowObj.transform.localPosition.y > Lan;

            if (mLan != LanBool)
            {
                if (mLan)
                {
                    print("上"); 
                }
                else
                {
                    print("下"); 
                }
               
                LanBool = mLan;
            }

        }
        else
        {
            LanBool = false;
        }
    }

    private bool LanBool;

    public Game_02_obj NowObj;

    IEnumerator OnOff(bool b)
    {
        for (int i = 0; i < Tws.Length; i++)
        {
            Tws[i].Play(b);
        }
        // Callers yield on this to wait out the Tws, timed by the first one's duration.
        yield return new WaitForSeconds(Tws[0].duration);
    }

    public IEnumerator mKeyDon()
    {
        Tw.Play();
        yield return null;
    }

    public IEnumerator mKeyUp()
    {
        Game_02.Me.ButtG.SetActive(true);
        Tw.enabled = false;
        // Waits for the Tws to finish forward before Tw runs backward.
        yield return StartCoroutine(OnOff(true));
        Tw.Play(false);
    }

    public void KeyMove(float n)
    {
        if (n == 0)
        {
            return;
        }

        if (n > 0)
        {
            // The limit is checked before stepping, so at x 580 a step of 10 reaches 590 before
            // movement stops.
            if (this.transform.localPosition.x > 582)
            {
                return;
            }
        }
        else
        {
            if (this.transform.localPosition.x < -582)
            {
                return;
            }
        }

        // A fixed Speed * n per call, scaled by timeScale so it is 0 while paused.
        this.transform.localPosition += Vector3.right * Time.timeScale * Speed * n;
    }

    public void TwIsOK(UITweener mTw)
    {
        // A negative amountPerDelta means the tween just finished playing backward; a forward
        // finish only logs.
        if (mTw.amountPerDelta < 0)
        {
            if (NowObj != null)
            {
                // Parenting the doll to the claw and making it kinematic carries it along through
                // the end animation.
                NowObj.transform.parent = this.transform;

                NowObj.GetComponent<Rigidbody2D>().isKinematic = true;

                StartCoroutine(PlayEndAn());

                Game_02.Me.GetADoll(NowObj.gameObject);

                GameObject mNumber = Instantiate(NumberObj);

                mNumber.transform.parent = this.transform.parent;

                mNumber.transform.localScale = Vector3.one;

                mNumber.transform.position = NowObj.transform.position;

                SpNumber mSpNumber = mNumber.GetComponent<SpNumber>();

                mSpNumber.Nob = NowObj.Score;

            }
            else
            {
                StartCoroutine(OnOff(false));                              
                Game_02.Me.CheckIsEnd();
                Game_02.Me.ButtG.SetActive(false);
            }
        }
        else
        {
            print("夾子到最下面了");
        }
    }

    private IEnumerator PlayEndAn()
    {
        Game_02.Me.ButtG.SetActive(true);

        TweenPosition _Tw = (TweenPosition)EndTw;

        // Both ends take the claw's current x, so EndTw never shifts it sideways.
        _Tw.from.x = this.transform.localPosition.x;
        _Tw.to.x = this.transform.localPosition.x;

        EndTw.Play(true);

        yield return new WaitForSeconds(EndTw.duration);

        StartCoroutine(OnOff(false));

        EndTw.Play(false);

        Game_02.Me.ButtG.SetActive(false);

        Game_02.Me.CheckIsEnd();
    }
}
