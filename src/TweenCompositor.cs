/*
 * Records a chain of tween steps and replays it on any GameObject, one after another. Each builder
 * call stores a closure that captures its arguments and starts a tween when run. Apply runs step
 * 0, each step's onFinished starts the next, and the last step calls the caller's callback.
 * ApplyRepeat passes a callback that starts again from step 0, so the chain loops for as long as
 * its tweens finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenCompositor
{
    private delegate UITweener CreateTweenClosure(GameObject go);
    private List<CreateTweenClosure> m_closures = new List<CreateTweenClosure>();

    private void ApplyStep(GameObject go, System.Action onFinished, int index)
    {
        // onFinished is assigned, not added to, so it replaces whatever the returned tween held.
        UITweener tw = m_closures[index](go);
        if (index == m_closures.Count - 1)
        {
            if (onFinished != null)
            {
                tw.onFinished = (UITweener theTween) =>
                {
                    onFinished();
                };
            }
        }
        else
        {
            tw.onFinished = (UITweener theTween) =>
            {
                ApplyStep(go, onFinished, index + 1);
            };
        }
    }

    static public void StopTweens(GameObject go)
    {
        var tweens = go.GetComponents<UITweener>();
        foreach (var tween in tweens)
        {
            // Object.Destroy removes the components at the end of the frame.
            Object.Destroy(tween);
        }
    }

    /// <summary>
    /// MoveTo(1, p).ScaleTo(0.5, s).Apply(go, done) moves for 1 s, then scales for 0.5 s, then
    /// calls done.
    /// </summary>
    public TweenCompositor Apply(GameObject go, System.Action onFinished = null)
    {
        // With no steps recorded, nothing starts and onFinished is never called.
        if (m_closures.Count > 0)
        {
            ApplyStep(go, onFinished, 0);
        }
        return this;
    }

    private void DoApplyRepeat(GameObject go)
    {
        ApplyStep(go, () =>
        {
            DoApplyRepeat(go);
        }, 0);
    }

    public TweenCompositor ApplyRepeat(GameObject go)
    {
        if (m_closures.Count > 0)
        {
            DoApplyRepeat(go);
        }
        return this;
    }

    public TweenCompositor MoveTo(float duration, Vector3 pos)
    {
        CreateTweenClosure closure = (GameObject go) =>
        {
            return TweenPosition.Begin(go, duration, pos);
        };
        m_closures.Add(closure);
        return this;
    }

    public TweenCompositor ScaleTo(float duration, Vector3 scale)
    {
        CreateTweenClosure closure = (GameObject go) =>
        {
            return TweenScale.Begin(go, duration, scale);
        };
        m_closures.Add(closure);
        return this;
    }

    public TweenCompositor RotateTo(float duration, Quaternion rot)
    {
        CreateTweenClosure closure = (GameObject go) =>
        {
            return TweenRotation.Begin(go, duration, rot);
        };
        m_closures.Add(closure);
        return this;
    }

    public TweenCompositor RotateEulerTo(float duration, Vector3 fromRot, Vector3 toRot)
    {
        CreateTweenClosure closure = (GameObject go) =>
        {
            return RotateEulerTween.Begin(go, duration, fromRot, toRot);
        };
        m_closures.Add(closure);
        return this;
    }
}
