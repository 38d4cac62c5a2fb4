// Small working replacement of the NGUI tween library's UITweener, TweenPosition, TweenScale and
// TweenRotation: only the members that the game calls.
using UnityEngine;

/// <summary>
/// Moves a factor from 0 to 1 over duration seconds and samples it each frame.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished (UITweener tween);

	public OnFinished onFinished;
	public float duration = 1f;

	private float m_factor = 0f;

	protected abstract void OnUpdate (float factor, bool isFinished);

	public void Sample (float factor, bool isFinished)
	{
		OnUpdate (Mathf.Clamp01 (factor), isFinished);
	}

	/// <summary>
	/// At the end samples 1, disables itself, then calls onFinished.
	/// </summary>
	void Update ()
	{
		m_factor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (m_factor < 1f) {
			Sample (m_factor, false);
			return;
		}
		Sample (1f, true);
		enabled = false;
		if (onFinished != null) {
			onFinished (this);
		}
	}

	/// <summary>
	/// Takes the T already on go or adds one, and restarts it enabled from factor 0.
	/// </summary>
	static public T Begin<T> (GameObject go, float duration) where T : UITweener, new()
	{
		T comp = go.GetComponent<T> ();
		if (comp == null) {
			comp = go.AddComponent<T> ();
		}
		comp.duration = duration;
		comp.m_factor = 0f;
		comp.enabled = true;
		return comp;
	}
}

/// <summary>
/// A tween between two values of one kind; Begin starts it from the current value.
/// </summary>
public abstract class TweenValue<TV> : UITweener
{
	public TV from;
	public TV to;

	static protected T Begin<T> (GameObject go, float duration, TV current, TV target) where T : TweenValue<TV>, new()
	{
		T comp = UITweener.Begin<T> (go, duration);
		comp.from = current;
		comp.to = target;
		return comp;
	}
}

public class TweenPosition : TweenValue<Vector3>
{
	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localPosition = Vector3.Lerp (from, to, factor);
	}

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition> (go, duration, go.transform.localPosition, pos);
	}
}

public class TweenScale : TweenValue<Vector3>
{
	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localScale = Vector3.Lerp (from, to, factor);
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale> (go, duration, go.transform.localScale, scale);
	}
}

public class TweenRotation : TweenValue<Quaternion>
{
	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Slerp (from, to, factor);
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		return Begin<TweenRotation> (go, duration, go.transform.localRotation, rot);
	}
}
