/*
 * Panel that shows text through an optional UILabel: content reads null and ignores writes when no
 * label is set, and _OnClickMask hands the object back to Pool.
 */
using UnityEngine;

public class Alert : Panel
{
    public UILabel label;
	
	UIEventListener _maskListener;
	
    protected override void _Opened()
    {
		
	}

	protected override void _OnDisable()
	{
		if (_maskListener != null)
			_maskListener.onClick-=new UIEventListener.VoidDelegate(_OnClickMask);
	}

    void _OnClickMask(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

 	public string content
    {
        get { return (label != null) ? label.text : null; }
        set 
		{ 
			if (label != null)
            label.text = value; 
		}
    }
}
