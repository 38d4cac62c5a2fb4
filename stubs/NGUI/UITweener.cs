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

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localPosition = Vector3.Lerp (from, to, factor);
	}

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition> (go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localScale = Vector3.Lerp (from, to, factor);
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale> (go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Quaternion from;
	public Quaternion to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Slerp (from, to, factor);
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation> (go, duration);
		comp.from = go.transform.localRotation;
		comp.to = rot;
		return comp;
	}
}
