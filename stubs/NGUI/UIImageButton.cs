// Stand-in for the NGUI plugin: UIImageButton, a button that swaps its sprite by state; disabling
// it switches off its collider.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string disabledSprite;

    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return col != null ? col.enabled : enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            if (target == null) target = GetComponentInChildren<UISprite>();
            string sp = value ? normalSprite : disabledSprite;
            if (target != null && !string.IsNullOrEmpty(sp)) target.spriteName = sp;
        }
    }
}
