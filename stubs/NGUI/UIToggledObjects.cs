// Stand-in for the NGUI plugin: UIToggledObjects, which shows its "activate" objects (and hides its
// "deactivate" objects) while the toggle on the same object is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    private UIToggle mToggle;

    void Awake()
    {
        mToggle = GetComponent<UIToggle>();
        if (mToggle != null) EventDelegate.Add(mToggle.onChange, Toggle);
    }

    public void Toggle()
    {
        if (!enabled || mToggle == null) return;
        bool val = mToggle.value;
        for (int i = 0; i < activate.Count; ++i) NGUITools.SetActive(activate[i], val);
        for (int i = 0; i < deactivate.Count; ++i) NGUITools.SetActive(deactivate[i], !val);
    }
}
