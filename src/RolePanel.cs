/*
 * Top-level role detail panel that combines the info, property and equipment-look views. Awake
 * stores the instance for the static Instance accessor, and OnDestroy clears it. Each time the
 * panel is enabled, it refreshes player info, equipped items, dynamic properties and the outward
 * look from PlayerManager and ItemManager, and requests insurance info. The head-image button asks
 * the RoleComPanel, if one is open, to switch to its head-image view.
 */
using Config;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

// ReSharper disable once CheckNamespace
// ReSharper disable once InconsistentNaming
/// <summary>
/// 人物信息详情界面
/// </summary>
public class RolePanel : UIViewBase
{
    public RoleInfoView roleInfo;
    public RolePropertyView roleProperty;
    public RoleEquipView roleEquip;
	public UIButton btnViewHeadImg;


    private static RolePanel gInstance;


    public static RolePanel Instance()
    {
        return gInstance;
    }

    //instance
    void Awake()
    {
        gInstance = this;
    }

	void Start()
	{
		Pool.GetComponent<UIEventListener>(btnViewHeadImg).onClick = ShowHeadImage;
	}

    void OnDestroy()
    {
        // Clearing the instance makes Instance return null once this panel is destroyed.
        gInstance = null;
    }

    void OnEnable()
    {
        UpdateInfo();
        ManagerTemplate<ItemManager>.instance.GetInsureInfo();
    }


    public void UpdateInfo()
    {
        roleInfo.UpdatePlayerInfo(PlayerManager.me);
        roleInfo.UpdateEquip(ManagerTemplate<ItemManager>.instance.EquipList);

        //根据ID刷新
        roleProperty.UpdateProperty_Dynamic(PlayerManager.me);

        roleEquip.UpdateEquipView(PlayerManager.PlayerVO);
    }

	private void ShowHeadImage(GameObject go)
	{
		RoleComPanel tEqPanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
		// Does nothing when RoleComPanel isn't available.
		if (tEqPanel) {
			tEqPanel.HideOtherView(tEqPanel.nHeadImageClone);
		}
	}
}
