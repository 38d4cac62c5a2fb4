/*
 * Keeps open dialogs in a list whose last entry is the top. It tells dialogs when they are pushed,
 * popped, lose the top or regain it, and spaces them in z by stack position. The static instance
 * points to the most recently constructed manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDialogManager 
{
    public static UIDialogManager   instance = null;
    private List<UIDialogBase>  m_dialogs = new List<UIDialogBase>();

	public UIDialogManager()
	{
		instance = this;
	}

	void ResetOrder(int index)
	{
        var localPos = m_dialogs[index].transform.localPosition;
        // Entries higher in the stack sit further toward negative z: index 0 gets z 0, and index 2
        // gets z -20.
        localPos.z = -index * 10;
        m_dialogs[index].transform.localPosition = localPos;
	}
	
	void ResetOrder()
	{
		for (int i = 0; i < m_dialogs.Count; ++i)
		{
			ResetOrder(i);
		}
	}

    public void ResetCollider()
    {
		
    }
	
	public int FindDialogIndex(UIDialogBase dialog)
	{
		return m_dialogs.IndexOf(dialog);
	}
	
	public bool IsDialogShow(UIDialogBase dialog)
	{
		return FindDialogIndex(dialog) >= 0;
	}
	
	public UIDialogBase GetTop()
    {
        return m_dialogs.Count == 0 ? null : m_dialogs[m_dialogs.Count - 1];
    }
	
	public UIDialogBase PopTop()
    {
		if (m_dialogs.Count == 0)
            return null;
		
		var ret = m_dialogs[m_dialogs.Count - 1];
        // The entry is removed before OnPop, so GetTop inside OnPop already returns the dialog
        // below.
        m_dialogs.RemoveAt(m_dialogs.Count - 1);
		ret.OnPop();
		
		if (m_dialogs.Count > 0)
        {
            var newTop = GetTop();
            newTop.OnBecomeTop();
        }
		
		ResetOrder();
		ResetCollider();
		
        return ret;
    }
	
	public bool PopDialog(UIDialogBase dialog)
    {
        if (dialog == null)
        {
            return false;
        }
        var index = FindDialogIndex(dialog);
        if (index < 0)
        {
            return false;
        }
        if (index == m_dialogs.Count - 1)
        {
            PopTop();
        }
        else
        {
            // Removing a dialog from below the top leaves the top unchanged, so no OnBecomeTop is
            // sent.
            m_dialogs.RemoveAt(index);
            dialog.OnPop();
			ResetOrder();
			ResetCollider();
        }
        return true;
    }
	
	public void Push(UIDialogBase dialog)
    {
		if (GetTop() != dialog)
        {
			// A dialog already lower in the stack is popped first, receiving OnPop, and then moves
			// to the top. A dialog already on top only receives OnPush again.
			PopDialog(dialog);
            var top = GetTop();
            if (top != null)
                top.OnLoseTop();
			m_dialogs.Add(dialog);
		}
        dialog.OnPush();
		ResetOrder(m_dialogs.Count - 1);
		ResetCollider();
    }
	
	public void PopAll()
    {
		int iNum = m_dialogs.Count;
		for (int i = 0; i < iNum; ++i)
        {
			PopTop();
		}
		
		ResetCollider();
    }
	
    public int GetDialogDepth()
    {
        return m_dialogs.Count;
    }
	
    public void OnBackKey()
    {
		var dialog = GetTop();
        if (dialog != null)
        {
            dialog.OnBackKey();
        }
    }
}
