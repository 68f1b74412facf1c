/*
 * Base class for activity tabs. Each tab refreshes through OnUpdatePanel whenever its object is
 * enabled or UpdatePanel is called.
 */
using UnityEngine;
public abstract class NewActivityChild : UIViewBase
{
    abstract protected void OnUpdatePanel();

    public void UpdatePanel()
    {
        OnUpdatePanel();
    }

    void OnEnable()
    {
        UpdatePanel();
    }

}
