/*
 * UI cell for one reward that keeps its reward id, which the machine panel matches against the
 * server result, and shows its icon and optional background.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class LuckyMachineItem : MonoBehaviour
{
	private UISprite _imgBGIcon;
	private UISprite _imgIcon;
    public int rewardId;
    
    void Awake()
    {
		_imgBGIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgBgIcon", true);
		_imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon", true);
    }

    public void UpdateInfo(int rewardId, string icon, string bg = null)
    {
        this.rewardId = rewardId;
        _imgIcon.spriteName = icon;
        if(bg != null) _imgBGIcon.spriteName = bg;
    }

}
