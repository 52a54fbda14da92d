/*
 * Moves the player sideways at the height it started at and faces it toward its last movement. It
 * also ties the Spine animation's speed to the local distance moved since the previous call.
 */
using UnityEngine;
using Spine.Unity;

public class Game_01_Player : MonoBehaviour
{
    public Vector3 StartVector;

    public SkeletonAnimation an;

    public SkeletonDataAsset[] anass;

    public float UX;

    void Start()
    {
        StartVector  = transform.position;
    }

    public void Move(float x)
    {
        Move(new Vector3(x, StartVector.y, 0));
    }

    public void Move(Vector3 XYZ)
    {
        transform.position = XYZ;

        float mf = transform.localPosition.x - UX;

        // A 25-unit step gives a timeScale of 2.5, and no movement freezes the animation; a zero
        // step keeps the current facing.
        an.timeScale = Mathf.Abs(mf) / 10;

        if (mf > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (mf < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }

        UX = transform.localPosition.x;
    }
}
