/*
 * Subscribes to TOUCH_UI from Start until destruction and checks whether the touched target
 * carries the Mask tag.
 */
using UnityEngine;
using PrireLin.Managers;

public class MaskClick : MonoBehaviour {
    public MaskClick()
    {
    }

	void Start ()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_UI", OnTouchMask);
	}

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_UI", OnTouchMask);
    }

    void OnTouchMask(params object[] args)
    {
        // The first event argument is read as a TouchedObject.
        TouchedObject gameObject = args[0] as TouchedObject;

        if (gameObject.touchTarget != null && gameObject.touchTarget.tag == "Mask")
        {
        }
    }
}
