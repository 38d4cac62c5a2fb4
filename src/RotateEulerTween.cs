/*
 * Sets local rotation from Euler angles lerped per component, so going from (0, 0, 0) to (0, 0,
 * 360) makes a full turn, passing (0, 0, 180) at factor 0.5. Begin starts the tween through
 * UITweener.Begin; a duration of zero or less jumps to the end pose and disables the component.
 */
using UnityEngine;

public class RotateEulerTween : UITweener
{
    public Vector3 from;
    public Vector3 to;

    private Transform mTrans;

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }

    public Quaternion rotation { get { return cachedTransform.localRotation; } set { cachedTransform.localRotation = value; } }

    override protected void OnUpdate(float factor, bool isFinished)
    {
        Vector3 rot = Vector3.Lerp(from, to, factor);
        cachedTransform.localRotation = Quaternion.Euler(rot);
    }

    static public RotateEulerTween Begin(GameObject go, float duration, Vector3 fromRot, Vector3 toRot)
    {
        RotateEulerTween comp = UITweener.Begin<RotateEulerTween>(go, duration);
        comp.from = fromRot;
        comp.to = toRot;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
