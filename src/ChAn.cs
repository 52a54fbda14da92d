/*
 * Switches the Spine animation on An. The overloads chain so that time scale, then looping, then
 * the animation name are applied.
 */
using UnityEngine;
using Spine.Unity;


public class ChAn : MonoBehaviour
{
    public SkeletonAnimation An;

    public void Ch(string Text,bool Loop,float TimeS)
    {
        An.timeScale = TimeS;
        Ch(Text,Loop);
    }

    public void Ch(string Text, bool Loop)
    {
        An.loop = Loop;
        Ch(Text);
    }

    public void Ch(string Text)
    {
        // Time scale and loop have already been applied by the longer overloads even when the name
        // is unchanged. Only the restart is skipped, so a repeated call does not reset a running
        // animation.
        if (An.AnimationName == Text)
        {
            return;
        }

        An.AnimationName = Text;
        An.Initialize(true);
    }

    [ContextMenu("test")]
    void test()
    {
        Ch("B");
    }
}
