// Stand-in for LeanTween (the tweening plug-in): moveLocalX and scale tween a transform over frame time
// with LeanTween's ease curves. A hidden runner object's Update advances the tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

// Only the members src/ uses, with LeanTween's own numbers (the serialized values).
public enum LeanTweenType
{
    notUsed = 0,
    linear = 1,
    easeInCubic = 5,
    easeOutCubic = 6,
    easeOutElastic = 30,
}

public class LTDescr
{
    public float passed;
    public float time;

    internal GameObject target;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal bool cancelled;
    private bool started;
    private readonly Func<Vector3> read;
    private readonly Action<Vector3> write;
    private readonly Func<Vector3, Vector3> destination;
    private Vector3 from, to;

    internal LTDescr(GameObject target, float time, Func<Vector3> read, Action<Vector3> write, Func<Vector3, Vector3> destination)
    {
        this.target = target;
        this.time = time;
        this.read = read;
        this.write = write;
        this.destination = destination;
    }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

    public LTDescr cancel() { cancelled = true; return this; }

    // Advances by dt; returns true once finished. The start value is read on the first step, as LeanTween does.
    internal bool Step(float dt)
    {
        if (!started)
        {
            started = true;
            from = read();
            to = destination(from);
        }
        passed += dt;
        if (passed >= time)
        {
            write(to);
            return true;
        }
        float k = Ease(ease, passed / time);
        write(new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k));
        return false;
    }

    // The share of the way from start to end at ratio t (0..1), as LeanTween's curves.
    internal static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInCubic:
                return t * t * t;
            case LeanTweenType.easeOutCubic:
                t -= 1f;
                return t * t * t + 1f;
            case LeanTweenType.easeOutElastic:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                const float p = 0.3f, s = p / 4f;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - s) * (2 * Math.PI) / p)) + 1f;
            default: // linear, and notUsed (LeanTween's default)
                return t;
        }
    }
}

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTween runner;

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(gameObject, time,
            () => gameObject.transform.localPosition,
            v => { Vector3 p = gameObject.transform.localPosition; p.x = v.x; gameObject.transform.localPosition = p; }, // x only
            start => new Vector3(to, start.y, start.z)));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(gameObject, time,
            () => gameObject.transform.localScale,
            v => gameObject.transform.localScale = v,
            start => to));
    }

    // Older tweens on the same property keep running, as in LeanTween.
    private static LTDescr Add(LTDescr d)
    {
        if (runner == null) // none yet, or destroyed by a scene load
        {
            GameObject go = new GameObject("~LeanTween");
            runner = go.AddComponent<LeanTween>();
        }
        tweens.Add(d);
        return d;
    }

    void Update()
    {
        if (this != runner) return;
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.cancelled || d.target == null || d.Step(dt)) tweens.Remove(d);
        }
    }
}
