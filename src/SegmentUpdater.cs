/*
 * Steps through count looping segments whose durations come from a callback. It reports the
 * current index, the next index with wrap-around, and the fraction of the current segment that has
 * elapsed, so callers can interpolate between the two segments.
 */
using UnityEngine;

public class SegmentUpdater
{
    public delegate float GetTimeFunc(int index);

    public SegmentUpdater(int count, GetTimeFunc getTime)
    {
        if (count < 2)
        {
            Debug.LogError("Too few count for segment updater!");
        }
        m_segCount = count;
        m_getTime = getTime;
        Reset();
    }

    public void Reset()
    {
        m_curDeltaTime = 0.0f;
        m_curIndex = 0;
        m_nextIndex = 1;
        m_lerpFactor = 0.0f;
    }

    private int getNext(int index)
    {
        // The last index wraps around to 0.
        return ((index >= (m_segCount - 1)) ? 0 : (index + 1));
    }

    public void Update(float dt)
    {
        m_curDeltaTime += dt;
        float curTime = m_getTime(m_curIndex);
        // One large dt can skip several segments. With durations of 1 and 2 and 2.5 accumulated,
        // this ends at index 1 with a remainder of 1.5, so the next index is 0 and the factor is
        // 0.75.
        while (m_curDeltaTime >= curTime)
        {
            m_curDeltaTime -= curTime;
            m_curIndex = getNext(m_curIndex);            
            curTime = m_getTime(m_curIndex);
        }
        m_nextIndex = getNext(m_curIndex);
        m_lerpFactor = m_curDeltaTime / curTime;
    }

    public int GetCurIndex()
    {
        return m_curIndex;
    }

    public int GetNextIndex()
    {
        return m_nextIndex;
    }

    public float GetLerpFactor()
    {
        return m_lerpFactor;
    }

    private int m_segCount;
    private GetTimeFunc m_getTime;
    private int m_curIndex;
    private int m_nextIndex;
    private float m_lerpFactor;
    private float m_curDeltaTime;
}
