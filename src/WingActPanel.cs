/*
 * Panel whose close button closes it through UIManager and which activates its cloned-prefab child
 * on start.
 */
using UnityEngine;

public class WingActPanel : Panel
{
    public ClonePrefab nClone;
    public UIButton nClosebt;
	// Use this for initialization
	void Start () {
        Pool.GetComponent<UIEventListener>(nClosebt).onClick = ClosePanel;
        nClone.SetActive(true);
	}
	
	void ClosePanel(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }
}
