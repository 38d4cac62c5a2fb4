/*
 * Base for screens managed by UIDialogManager's stack. Show stores a completion callback and
 * pushes the dialog. The manager then calls OnPush, which activates the dialog and plays a Panel
 * animation whose name contains ' appear'. OnPop plays one containing ' disappear' and afterwards
 * hides the object, unless it has been pushed again. Close pops the dialog and hands its flag to
 * the stored callback.
 */
using UnityEngine;

public class UIDialogBase : MonoBehaviour
{
    public delegate void    OnComplete(int iFlag);
    protected OnComplete    onCompleteCallback = null;
    protected bool          isPushed = false;
	
    private GameObject m_root = null;
    public GameObject Panel {
        get                 { 
            if(m_root == null)
            {
                // Only a found child is cached; while no child named Panel exists, each access
                // searches again.
                m_root = GetChildGameObject("Panel");
            }
            return m_root;
        }
        set             { m_root = value; }
    }

    public Transform GetChildTransform(string name)
    {
        return GameUtils.FindChildRecursive(transform, name);
    }

    public T GetChildComponent<T>(string name) where T : Component
    {
        var t = GetChildTransform(name);
        if (!t)
            return null;
        return t.gameObject.GetComponent<T>();
    }

    public GameObject GetChildGameObject(string name)
    {
        var t = GetChildTransform(name);
        if (!t)
            return null;
        return t.gameObject;
    }

    public AnimationClip GetAnimLike(string name)
    {
		// Returns the first clip, in the Animation's own order, whose name contains the given
		// text.
		if (Panel == null || Panel.GetComponent<Animation>() == null)
			return null;
		
		foreach (AnimationState state in Panel.GetComponent<Animation>())
        {
			AnimationClip clip = state.clip;
            if (clip != null && clip.name.Contains(name))
            {
                return clip;
            }
        }
        return null;
    }

    public void PushThis()
    {
        // UIDialogManager.instance is set only by that class's constructor, so a manager must
        // exist before any push or pop.
        UIDialogManager.instance.Push(this);
    }

    public void PopThis()
    {
        UIDialogManager.instance.PopDialog(this);
    }

    public AnimationClip PlayAnimLike(string name, System.Action onComplete)
    {
        var anim = GetAnimLike(name);
        // Without a matching clip the wait is 0, so onComplete still goes to GameUtils.Delay with
        // no animation.
        float delayTime = 0;
        if (anim)
        {
            Panel.GetComponent<Animation>().Play(anim.name, PlayMode.StopAll);
            delayTime = anim.length;
        }
        if (onComplete != null)
        {
            GameUtils.Delay(delayTime, onComplete);
        }
        return anim;
    }

    public virtual void OnPush()
    {
        isPushed = true;
        Appear();
    }

    public virtual void OnPop()
    {
        isPushed = false;
        Disappear();
    }
    public virtual void OnLoseTop() { }
    public virtual void OnBecomeTop() { }

    public virtual void SetVisible(bool b)
    {
        gameObject.SetActive(b);
    }

    public virtual void Appear()
    {
        SetVisible(true);
        // The leading space keeps ' appear' from matching a clip named with ' disappear', since in
        // that name 'appear' follows 's', not a space.
        PlayAnimLike(" appear", onAfterAppear);
    }

    public virtual void Disappear()
    {
        PlayAnimLike(" disappear", onAfterDisappear);
    }

    protected virtual void onAfterAppear()
    {

    }

    protected virtual void onAfterDisappear()
    {
        // A dialog pushed again while its disappear animation ran has isPushed set to true, so it
        // stays visible.
        if (!isPushed)
        {
            SetVisible(false);
        }
    }

    public virtual void Show(OnComplete onComplete)
    {
        onCompleteCallback = onComplete;
        PushThis();
    }

    /// <summary>
    /// PopThis runs before the callback, and the callback is cleared before it runs so a second
    /// Close cannot call it again, while one that the callback sets through Show stays.
    /// </summary>
    public virtual void Close(int iFlag)
    {
        PopThis();
        OnComplete callback = onCompleteCallback;
        onCompleteCallback = null;
        if (callback != null)
            callback(iFlag);
    }

    public virtual void OnBackKey() 
    {
    }

    public bool IsTop()
    {
        return UIDialogManager.instance.GetTop() == this;
    }
}
