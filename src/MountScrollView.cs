/*
 * Forwards a fashion config and selection flag to its MountFashionItem, ignoring a null config, or
 * updates only the selection highlight.
 */
using UnityEngine;

public class MountScrollView : MonoBehaviour
{
	public MountFashionItem mMountFashionItem;

	public void SetData(Config.MountFashionCfg info , bool isActive )
	{
		InitItem(info , isActive);
	}

	public void UpdateActive(bool isActive)
	{
		mMountFashionItem.SetSelect(isActive);
	}
	
	
	void InitItem(Config.MountFashionCfg info , bool isActive)
	{
		if (info == null) return;
		mMountFashionItem.SetInfo(info , isActive);
	}
}
