/*
 * Popup for one boss-home entry, opened by BossHome2. Show lays out up to five reward slots from
 * the config's reward text, fills the stay-time and cost labels, and stores the cost item for the
 * icon button. Slots are created only when needed and kept in mItemList, so later Show calls reuse
 * them. The anchor mItemPos returns to its start each time and moves right for each slot.
 * EnterTrans hands control back to the BossHome2 passed to the most recent Show.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;
using PrireLin.Managers;



/// <summary>
/// 灵兽家元传送门面板
/// </summary>
public class BossHomeTransPanel : UIViewBase
{
	public UIButton closeBtn;
	public GameObject mItemPos;
	public UILabel mTime;
	public UILabel mCost;
	public UILabel mCount;
	public UISprite mIcon;
	public UISprite mIconFrame;
	public UIButton mButtonIcon;
	/// <summary>
	/// Cost item config, set by Show. It stays null until then, so the icon button does nothing
	/// before the first Show.
	/// </summary>
	Goodscfg good;

    BossHome2 mBossHome;

    /// <summary>
    /// Layout origin, captured in Awake before any Show moves the anchor.
    /// </summary>
    Vector3 mItemStartPos;

	public List<CommonItemSlot> mItemList = new List<CommonItemSlot>();

    
    public void Awake()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick = OnClickCloseBtn;
        Pool.GetComponent<UIEventListener>(mButtonIcon).onClick = OnClickIconBtn;
        mItemStartPos = mItemPos.transform.localPosition;
    }

    void OnClickCloseBtn(GameObject go)
    {
		base.gameObject.SetActive(false);
    }

	void OnClickIconBtn(GameObject go)
	{
		// Ignores clicks that arrive before Show has set the cost item.
		if (good == null)
		{
			return;
		}
		int id = good.id ;
		// Opens the material source panel for the cost item, with close parameters naming a panel
		// path and an extra value.
		CloseParam closeParam = new CloseParam();
		closeParam.name = "UI/Prefab/Dungeons/FloorPanel";
		closeParam.funEx = "6";
		TipsManager.ShowMaterialOutPutPanel(id, closeParam);
	}
    /// <summary>
    /// show panel
    /// </summary>
	public void Show(CfgBossHome cfg, BossHome2 bossHome)
	{
        mBossHome = bossHome;
        base.gameObject.SetActive(true);
        // Braces become spaces and full-width commas become ASCII commas, so Split yields only the
        // ids. For example "{101，102}" splits into " 101" and "102 ", and int.Parse accepts the
        // surrounding spaces by default.
        cfg.descReward = cfg.descReward.Replace('{', ' ');
        cfg.descReward = cfg.descReward.Replace('}', ' ');
        cfg.descReward = cfg.descReward.Replace('，', ',');
        string[] temp = cfg.descReward.Split(new char[] { ',' });
        mItemPos.transform.localPosition = mItemStartPos;
        // At most five rewards are shown, and the loop stops early when the text holds fewer
        // entries.
        for (int i = 0; i < 5; ++i)
        {
            if (temp.Length - 1 < i)
            {
                break;
            }
            CommonItemSlot item;
            // Existing slots are reused. The list grows only for indexes past its end.
            if (i > mItemList.Count - 1)
            {
                item = ManagerTemplate<UIManager>.instance.createItemSlot(mItemPos, UIManager.ObjectType.OT_ITEM);
                mItemList.Add(item);
            }
            else
            {
                item = mItemList[i];
            }
            // Each entry must be an integer, or int.Parse throws.
            int iTemp = int.Parse(temp[i]);
            item.UpdateSlotWithNum(iTemp, Vector3.zero, -1, null, true);
            item.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            // The anchor moves 80 to the right on every filled slot and is moved back to its
            // starting position at the start of each Show.
            var tempPos = mItemPos.transform.localPosition;
            tempPos.x += 80f;
            mItemPos.transform.localPosition = tempPos;
        }

        var goods = ItemManager.instance.GetGoodsCfg(cfg.cost.type);

        int hasNum = ItemManager.instance.SpecifyItemCount(goods.id);
        string tareGY = "[a3bdd1]";
        string defEnd = "[-]";

        // Integer division by 60, so a time of 150 shows as 2.
        mTime.text = tareGY + "每次进入副本可逗留" + defEnd + "[45fc6c]" + cfg.time / 60 + "分钟[-]";
        mCost.text = tareGY + "进入" + defEnd + "[6AD0FF] " + cfg.name + " [-]" + tareGY + "需要消耗：" + defEnd;
        // Uses the [ff4848] colour when the player holds fewer items than the cost, otherwise
        // [a3bed1].
        mCount.text = (hasNum < cfg.cost.num ? "[ff4848]" : "[a3bed1]") + "×" + cfg.cost.num + "[-]";

        // Stored so the icon button can open the source panel for this item.
        good = ItemManager.instance.GetGoodsCfg(cfg.cost.type);
        AniResManager.instance.SetItemIcon(mIcon, good.icon);
        mIconFrame.spriteName = InvGameItem.GetColorSprite(good);
        mButtonIcon.GetComponent<UIAnchor>().enabled = true;
	}

	public void EnterTrans()
	{
        // Relies on mBossHome having been set by Show.
        mBossHome.OpenBossHome();
	}

}
