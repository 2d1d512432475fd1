// Stand-in for NGUI's tweens: each holds its from and to values and sets the end value when it is played.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    /// <summary>
    /// The end value is set at once and duration is never read, whereas NGUI's tweens animate over
    /// duration seconds.
    /// </summary>
    public void PlayForward()
    {
        Apply(true);
    }

    public void PlayReverse()
    {
        Apply(false);
    }

    protected abstract void Apply(bool forward);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(bool forward)
    {
        transform.localPosition = forward ? to : from;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(bool forward)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = forward ? to : from;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.alpha : 1f;
        tween.to = alpha;
        tween.PlayForward();
        return tween;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Apply(bool forward)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = forward ? to : from;
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Begin<TweenColor>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color : Color.white;
        tween.to = color;
        tween.PlayForward();
        return tween;
    }
}
