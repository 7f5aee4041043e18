// Stand-in for the LeanTween tweening library: scale(GameObject, to, seconds).setEase(type) scales the
// object to `to` over that time. Own code written from the scripts' calls.
using System;
using UnityEngine;

public enum LeanTweenType { linear, easeOutBack }

public static class LeanTween
{
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var tween = gameObject.AddComponent<LTDescr>();
        tween.from = gameObject.transform.localScale;
        tween.to = to;
        tween.time = time;
        return tween;
    }
}

// One running tween, ticked with its object's frames.
public class LTDescr : MonoBehaviour
{
    public Vector3 from, to;
    public float time;
    public LeanTweenType ease = LeanTweenType.linear;
    float elapsed;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / time, 1f);
        if (ease == LeanTweenType.easeOutBack)
        {
            // Overshoots a little past the end, then settles on it.
            const float overshoot = 1.70158f;
            t = 1 + (overshoot + 1) * (t - 1) * (t - 1) * (t - 1) + overshoot * (t - 1) * (t - 1);
        }
        transform.localScale = from + (to - from) * t;
        if (elapsed >= time)
            Destroy(this);
    }
}
