// Small working replacement for NGUI's tweens: they move, rotate, scale and fade over their duration
// with their method and direction, and stop at their end. Only the members the scripts call.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut }

    public Method method = Method.Linear;
    public float duration = 1;
    float factor;
    Direction direction = Direction.Forward;

    public void PlayForward() => Play(Direction.Forward);
    public void PlayReverse() => Play(Direction.Reverse);
    void Play(Direction dir)
    {
        direction = dir;
        enabled = true;
    }

    void Update()
    {
        float end = direction == Direction.Forward ? 1 : 0;
        factor = Mathf.Clamp01(factor + (int)direction * Time.deltaTime / Mathf.Clamp(duration, 1e-4f, float.MaxValue));
        if (System.Math.Abs(end - factor) * duration <= 1e-4f) factor = end; // due within 1e-4 s, as the engine's clock counts
        float f = method == Method.EaseIn ? 1 - Mathf.Sin(0.5f * Mathf.PI * (1 - factor))
            : method == Method.EaseOut ? Mathf.Sin(0.5f * Mathf.PI * factor) : factor;
        OnUpdate(f);
        if (factor == end) enabled = false;
    }

    protected abstract void OnUpdate(float f);

    /// <summary>Starts a tween on go from its current value, adding the tween where it has none.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.factor = 0;
        tween.direction = Direction.Forward;
        tween.enabled = true;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = Begin<TweenPosition>(go, duration);
        t.from = go.transform.localPosition;
        t.to = pos;
        return t;
    }
}

/// <summary>from and to are Euler angles, interpolated as angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) => transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation t = Begin<TweenRotation>(go, duration);
        t.from = go.transform.localRotation.eulerAngles;
        t.to = rot.eulerAngles;
        return t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) => transform.localScale = Vector3.Lerp(from, to, f);
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = go.transform.localScale;
        t.to = scale;
        return t;
    }
}

/// <summary>Fades the SpriteRenderer's alpha.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    protected override void OnUpdate(float f)
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, Mathf.Lerp(from, to, f));
    }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = Begin<TweenAlpha>(go, duration);
        t.from = go.GetComponent<SpriteRenderer>().color.a;
        t.to = alpha;
        return t;
    }
}

/// <summary>Springs the local position to a target at a strength, then stops.</summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10;

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, 1 - Mathf.Exp(-strength * Time.deltaTime));
        if ((transform.localPosition - target).magnitude < 1e-3f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>While enabled, moves its object with NGUI's OnDrag, screen pixels turned into world units through the main camera.</summary>
public class UIDragObject : MonoBehaviour
{
    void OnDrag(Vector2 delta)
    {
        if (!enabled) return;
        Camera cam = Camera.main;
        transform.position += cam.ScreenToWorldPoint(delta) - cam.ScreenToWorldPoint(Vector2.zero);
    }
}
