/*
 * Holds the widgets that the check-player mediator fills in. The panel closes itself through
 * UIManager after a short delay: the close button schedules _close by name with Invoke 0.1 seconds
 * later. Because of this, the string must keep matching the method name.
 */
using UnityEngine;

public class CheckPlayerPanel : Panel
{
    public GameObject GuildInfo;
    public UILabel txtGuildName;
    public UILabel txtGuildPos;

    public GameObject VipInfo;
    public GameObject spVip;
    public UILabel txtVipLV;
    public UILabel txtNickName;
    public RollNumController rollPlayerPow;
    public UILabel txtPower;

    public InvEquipment equipment;
    public RoleEquipView roleEquipView;
    public CheckPlayerPropertyView roleProperty;

    public CheckPlayerInfo checkinfo;

    public UIButton btnClose;
    public UILabel txtPlayerLv;

    public NetProtocol.StrenInfo[] _strenInfo;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
    }

    void OnClickbtnClose(GameObject go)
    {
        Invoke("_close", 0.1f);
    }

    void _close()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CheckPlayer/CheckPlayerPanel", true);
    }
}
