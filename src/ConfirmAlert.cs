/*
 * A panel with one text label exposed through content, which reads and writes the label text and
 * gives null when no label is assigned. On disable it detaches, if a mask listener is set, the
 * click handler that returns this GameObject to the Pool.
 */
using UnityEngine;

public class ConfirmAlert : Panel
{
    public UILabel label;
    public UIButton BtnOK;
    public UIButton BtnCancel;

    protected override void _FirstInit()
    {
        
    }

    private UIEventListener _maskListener;

    protected override void _OnDisable()
    {
        if (null != _maskListener)
            _maskListener.onClick -= _OnClickMask;
    }

    void _OnClickMask(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    //************* 对外接口集合********************

    public string content
    {
        get
        {
            return null == label ? null : label.text;
        }

        set
        {
            if(null != label)
                label.text = value;
        }
    }
}
