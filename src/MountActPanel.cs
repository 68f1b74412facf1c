/*
 * Panel whose _Start hook makes the close button close this panel through UIManager and activates
 * the nClone object.
 */
using UnityEngine;
using Config;
using NetProtocol;
public class MountActPanel : Panel {
	public ClonePrefab nClone;
	public UIButton nClosebt;
	// Use this for initialization
	protected override void _Start () {
		Pool.GetComponent<UIEventListener> (nClosebt).onClick = ClosePanel;
		nClone.SetActive(true);
	}
	void ClosePanel(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
	}
}
