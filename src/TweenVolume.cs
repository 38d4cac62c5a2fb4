/*
 * Tweens an AudioSource's volume linearly between from and to, and switches the source off while
 * it is nearly silent. Begin starts a tween from the current volume, and the audioSource property
 * finds and caches the source on first use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween the audio source's volume.
/// </summary>

[AddComponentMenu("NGUI/Tween/Volume")]
public class TweenVolume : UITweener
{
    public float from = 0f;
    public float to = 1f;

    AudioSource mSource;

    public AudioSource audioSource
    {
        get
        {
            // Looks on this object first, then its children; if neither has one, it logs an error,
            // disables the tween and returns null.
            if (mSource == null)
            {
                mSource = GetComponent<AudioSource>();
                
                if (mSource == null)
                {
                    mSource = GetComponentInChildren<AudioSource>();

                    if (mSource == null) 
                    {
                        Debug.LogError("TweenVolume needs an AudioSource to work with", this);
                        enabled = false;
                    }
                }
            }
            return mSource;
        }
    }
    /// <summary>
    /// Tween's current value.
    /// </summary>
    public float volume { get { return audioSource.volume; } set { audioSource.volume = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>
    protected override void OnUpdate (float factor, bool isFinished) 
    {
          // Linear blend: from 0 to 1 at factor 0.25 gives 0.25.
          volume = from * (1f - factor) + to * factor;
          // Relies on mSource being cached by the setter above; a volume of 0.01 or less disables
          // the source.
          mSource.enabled = mSource.volume > 0.01f;
    }

    static public TweenVolume Begin(GameObject go, float duration, float targetVolume)
    {
	TweenVolume comp = UITweener.Begin<TweenVolume>(go, duration);
	// Starts from the source's present volume, so a fade continues from wherever it is.
	comp.from = comp.volume;
	comp.to = targetVolume;
	// A zero or negative duration jumps straight to the target volume and stops the tween.
	if (duration <= 0f)
	{
		comp.Sample(1f, true);
		comp.enabled = false;
	}
	return comp;
    }
}
