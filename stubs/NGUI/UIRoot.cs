// Stand-in for the NGUI plugin: UIRoot, which scales its object so that manualHeight pixels of its
// content span the height (2 units) seen by a camera of orthographic size 1: scale 2 / manualHeight.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    void Awake()
    {
        float scale = 2f / manualHeight;
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
