// Stand-in for the NGUI widgets, events and tweens the scripts use: no drawing; tweens move their
// values frame by frame in scaled time and raise onFinished at their end.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    /// <summary>
    /// A plain field here; in NGUI, alpha reads and writes color.a.
    /// </summary>
    public float alpha = 1;
}

public class UISprite : UIWidget { public string spriteName = string.Empty; }
public class UILabel : UIWidget { public string text = string.Empty; }
public class UIPanel : MonoBehaviour { public int depth, sortingOrder; }
public class UIGrid : MonoBehaviour { }

/// <summary>Receives the touches the host sends (OnPress, OnClick) and passes them on.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnClick() { if (onClick != null) onClick(gameObject); }
}

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();
    public MonoBehaviour target;
    public string methodName;
    Callback callback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (callback != null) callback();
        else if (target) target.SendMessage(methodName);
    }

    public static void Add(List<EventDelegate> list, Callback call) { list.Add(new EventDelegate(call)); }
    public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.Execute(); }
}

public abstract class UITweener : MonoBehaviour
{
    public static UITweener current;
    public float duration = 1, delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor, direction = 1, startTime;
    bool begun;

    public float amountPerDelta { get { return direction / (duration > 0 ? duration : 1e-6f); } }

    void Update()
    {
        if (!begun) { begun = true; startTime = Time.time + delay; }
        if (Time.time < startTime) return;
        // Uses scaled time and plays once only, where NGUI's UITweener ignores time scale by
        // default and also offers Loop and PingPong styles.
        factor = Mathf.Clamp01(factor + amountPerDelta * Time.deltaTime);
        OnUpdate(factor);
        if ((direction > 0 && factor >= 1) || (direction < 0 && factor <= 0))
        {
            enabled = false;
            UITweener before = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = before;
        }
    }

    protected abstract void OnUpdate(float f);

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        begun = false;
        factor = direction < 0 ? 1 : 0;
        OnUpdate(factor);
    }

    /// <summary>Back from where it is, or forward from its beginning.</summary>
    public void Toggle()
    {
        direction = factor > 0 ? -direction : 1;
        enabled = true;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenTransform : UITweener
{
    public Transform from, to;
    protected override void OnUpdate(float f) { if (from && to) transform.position = Vector3.Lerp(from.position, to.position, f); }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string selected = string.Empty;

    public string value
    {
        get { return selected; }
        set
        {
            if (selected == value) return;
            selected = value;
            UIPopupList before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}

public static class Localization
{
    public static string[] knownLanguages;
    public static string language = "English";
}

public static class NGUITools
{
    /// <summary>
    /// Unlike NGUI, which plays the clip through an AudioSource and returns it, this stub only
    /// records the clip in Host.Sounds, ignores volume and always returns null.
    /// </summary>
    public static AudioSource PlaySound(AudioClip clip, float volume = 1)
    {
        Host.Sounds.Add(clip);
        return null;
    }
}
